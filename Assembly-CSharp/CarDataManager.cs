using System;
using System.Collections.Generic;
using CarPhy;

/// <summary>
/// Every car's performance by upgrade level, read once from config/Car/CarData, and the driving
/// limits (CarParam) it gives a car in a race: top speed and turbo in km/h, acceleration in m/s².
/// A car's max level is the highest level the config gives it.
/// </summary>
[Serializable]
public class CarDataManager : Singleton<CarDataManager>
{
	private const string CONFIG_PATH = "config/Car/CarData";

	private Dictionary<int, Dictionary<int, CarDisplayBarParam>> mCarDict;

	public CarDataManager()
	{
		mCarDict = new Dictionary<int, Dictionary<int, CarDisplayBarParam>>();
		LoadConfig();
	}

	/// <summary>
	/// 0 for a car the config does not hold.
	/// </summary>
	public virtual int GetCarMaxLevel(int carId)
	{
		if (!mCarDict.ContainsKey(carId))
			return 0;
		int maxLevel = 0;
		foreach (int level in mCarDict[carId].Keys)
		{
			if (level > maxLevel)
				maxLevel = level;
		}
		return maxLevel;
	}

	/// <summary>
	/// Null for a car or level the config does not hold, such as the level after the max.
	/// </summary>
	public virtual CarDisplayBarParam GetCarDisplayData(int carId, int level)
	{
		if (!mCarDict.ContainsKey(carId) || !mCarDict[carId].ContainsKey(level))
			return null;
		return mCarDict[carId][level];
	}

	/// <summary>
	/// The limits of a car with every attribute at the level; null for a car or level the config
	/// does not hold.
	/// </summary>
	public virtual CarParam GetCarData(int carId, int level)
	{
		return MakeCarParam(GetCarDisplayData(carId, level), GetCarDisplayData(carId, level), GetCarDisplayData(carId, level));
	}

	/// <summary>
	/// The limits of a car at the levels the garage has upgraded its attributes to.
	/// </summary>
	public virtual CarParam GetNowCarParam(int carId)
	{
		CarAttrLevelInfo info = GarageManager.Instance().GetCarAttrInfo(carId);
		if (info == null)
			return GetCarData(carId, 1);
		return MakeCarParam(GetCarDisplayData(carId, info.mMaxSpeedLv), GetCarDisplayData(carId, info.mTurboLv), GetCarDisplayData(carId, info.mAccLv));
	}

	private CarParam MakeCarParam(CarDisplayBarParam maxSpeed, CarDisplayBarParam turbo, CarDisplayBarParam acc)
	{
		if (maxSpeed == null || turbo == null || acc == null)
			return null;
		CarParam param = new CarParam();
		param.mMaxSpeed = maxSpeed.mMaxSpeed / 3.6f;
		param.mMaxSpeedUp = turbo.mMaxSpeedUp / 3.6f;
		param.mAcceleration = acc.mSpeedUpDelta;
		return param;
	}

	private void LoadConfig()
	{
		ConfigXml xml = new ConfigXml(CONFIG_PATH);
		while (xml.FindChildNode("Car"))
		{
			int carId = xml.GetChildAttrib_Int("id");
			int level = xml.GetChildAttrib_Int("level");
			CarDisplayBarParam param = new CarDisplayBarParam();
			param.mMaxSpeed = xml.GetChildAttrib_Float("maxSpeed");
			param.mMaxSpeedUp = xml.GetChildAttrib_Float("maxSpeedUp");
			param.mSpeedUpDelta = xml.GetChildAttrib_Float("speedUpDelta");
			param.mBarMaxSpeed = xml.GetChildAttrib_Int("barMaxSpeed");
			param.mBarMaxSpeedUp = xml.GetChildAttrib_Int("barMaxSpeedUp");
			param.mBarSpeedUpDelta = xml.GetChildAttrib_Int("barSpeedUpDelta");
			if (!mCarDict.ContainsKey(carId))
				mCarDict.Add(carId, new Dictionary<int, CarDisplayBarParam>());
			mCarDict[carId][level] = param;
		}
	}
}
