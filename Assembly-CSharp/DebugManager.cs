using System;
using UnityEngine;

/// <summary>
/// Start-up diagnostics: logs the build's version and platform once.
/// </summary>
[Serializable]
public class DebugManager : Singleton<DebugManager>
{
	virtual public void Initialize()
	{
		Debug.Log("Version " + StringEx.GetByteArrayValueString(VersionManager.Instance().GetVersion()) + " platform " + VersionManager.Instance().GetPlatformId());
	}
}
