using System;
using System.Collections.Generic;

/// <summary>
/// Every car of the game, in the order of config/Craft/CraftData, which is the order the garage
/// shows them in.
/// </summary>
[Serializable]
public class CraftDataManager : Singleton<CraftDataManager>
{
	private const string CONFIG_PATH = "config/Craft/CraftData";

	private CraftData[] mAllData;

	public CraftDataManager()
	{
		LoadConfig();
	}

	public virtual CraftData[] GetAllData()
	{
		return mAllData;
	}

	/// <summary>
	/// Returns null for a car id the config does not hold.
	/// </summary>
	public virtual CraftData GetData(int carId)
	{
		for (int i = 0; i < mAllData.Length; i++)
		{
			if (mAllData[i].GetID() == carId)
				return mAllData[i];
		}
		return null;
	}

	private void LoadConfig()
	{
		List<CraftData> list = new List<CraftData>();
		ConfigXml xml = new ConfigXml(CONFIG_PATH);
		while (xml.FindChildNode("Craft"))
		{
			CraftData data = new CraftData();
			data.mID = xml.GetChildAttrib_Int("id");
			data.mDisplayName = xml.GetChildAttrib("name");
			data.mCarDesc = xml.GetChildAttrib("desc");
			data.mLogo = xml.GetChildAttrib("logo");
			data.mMoneyUnit = xml.GetChildAttrib_Int("moneyUnit");
			data.mCarPrice = xml.GetChildAttrib_Int("price");
			data.mCarClass = xml.GetChildAttrib_Int("class");
			list.Add(data);
		}
		mAllData = list.ToArray();
	}
}
