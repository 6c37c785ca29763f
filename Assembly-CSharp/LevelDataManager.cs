using System;
using System.Collections.Generic;

/// <summary>
/// The race maps by map id, read once from config/Level/LevelData.
/// </summary>
[Serializable]
public class LevelDataManager : Singleton<LevelDataManager>
{
	private const string CONFIG_PATH = "config/Level/LevelData";

	private Dictionary<int, LevelData> mDataDict;

	public LevelDataManager()
	{
		mDataDict = new Dictionary<int, LevelData>();
		LoadConfig();
	}

	/// <summary>
	/// Returns null for a map id the config does not hold.
	/// </summary>
	public virtual LevelData GetData(int mapId)
	{
		return mDataDict.ContainsKey(mapId) ? mDataDict[mapId] : null;
	}

	private void LoadConfig()
	{
		ConfigXml xml = new ConfigXml(CONFIG_PATH);
		while (xml.FindChildNode("Level"))
		{
			LevelData data = new LevelData();
			data.mLevelID = xml.GetChildAttrib_Int("id");
			data.mSettingName = xml.GetChildAttrib("setting");
			data.mMapTexture = xml.GetChildAttrib("mapTexture");
			data.mHinderDistance = xml.GetChildAttrib_Int("hinderDistance");
			mDataDict[data.mLevelID] = data;
		}
	}
}
