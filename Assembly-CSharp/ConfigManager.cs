using System;

/// <summary>
/// Loads at start-up the config tables that are otherwise read on first use: the message texts,
/// the version and the help tips.
/// </summary>
[Serializable]
public class ConfigManager : Singleton<ConfigManager>
{
	virtual public void Initialize()
	{
		GameMessageManager.Instance();
		VersionManager.Instance();
		HelpTipsManager.Instance();
	}
}
