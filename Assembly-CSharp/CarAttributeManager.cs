using System;
using System.Collections.Generic;

/// <summary>
/// The upgrade costs of every car by level, read once from config/Car/CarAttribute.
/// </summary>
[Serializable]
public class CarAttributeManager : Singleton<CarAttributeManager>
{
	private const string CONFIG_PATH = "config/Car/CarAttribute";

	private Dictionary<int, Dictionary<int, CarAttributeLvInfo>> mCarDict;

	public CarAttributeManager()
	{
		mCarDict = new Dictionary<int, Dictionary<int, CarAttributeLvInfo>>();
		LoadConfig();
	}

	/// <summary>
	/// The cost of going from level to level + 1; null for a car or level the config does not hold.
	/// </summary>
	public virtual CarAttributeLvInfo GetCarAttributeLvInfo(int carId, int level)
	{
		if (!mCarDict.ContainsKey(carId) || !mCarDict[carId].ContainsKey(level))
			return null;
		return mCarDict[carId][level];
	}

	private void LoadConfig()
	{
		ConfigXml xml = new ConfigXml(CONFIG_PATH);
		while (xml.FindChildNode("Attribute"))
		{
			int carId = xml.GetChildAttrib_Int("carId");
			int level = xml.GetChildAttrib_Int("level");
			CarAttributeLvInfo info = new CarAttributeLvInfo();
			info.mMaxSpeedSpend = xml.GetChildAttrib_Int("maxSpeedSpend");
			info.mTurboSpend = xml.GetChildAttrib_Int("turboSpend");
			info.mAccSpend = xml.GetChildAttrib_Int("accSpend");
			if (!mCarDict.ContainsKey(carId))
				mCarDict.Add(carId, new Dictionary<int, CarAttributeLvInfo>());
			mCarDict[carId][level] = info;
		}
	}
}
