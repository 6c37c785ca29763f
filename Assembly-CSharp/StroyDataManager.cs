using System;
using System.Collections.Generic;

/// <summary>
/// The story of each career level, read once from config/Stroy/StroyData.
/// </summary>
[Serializable]
public class StroyDataManager : Singleton<StroyDataManager>
{
	private const string CONFIG_PATH = "config/Stroy/StroyData";

	private Dictionary<int, StroyData> mStroyDict;

	public StroyDataManager()
	{
		mStroyDict = new Dictionary<int, StroyData>();
		LoadConfig();
	}

	/// <summary>
	/// Null for a level with no story.
	/// </summary>
	public virtual StroyData GetStroyDate(int levelId)
	{
		return mStroyDict.ContainsKey(levelId) ? mStroyDict[levelId] : null;
	}

	private void LoadConfig()
	{
		ConfigXml xml = new ConfigXml(CONFIG_PATH);
		while (xml.FindChildNode("Stroy"))
		{
			StroyData data = new StroyData();
			data.mLevelId = xml.GetChildAttrib_Int("levelId");
			data.mCharName = xml.GetChildAttrib("charName");
			data.mCharactorPath = xml.GetChildAttrib("charactorPath");
			data.mStroyText = xml.GetChildAttrib("text");
			data.mEndText = xml.GetChildAttrib("endText");
			mStroyDict[data.mLevelId] = data;
		}
	}
}
