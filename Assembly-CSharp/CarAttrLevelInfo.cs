using System;

/// <summary>
/// The upgrade levels of one car's three attributes, stored by GarageManager as
/// "maxSpeed_turbo_acc", e.g. "1_1_1".
/// </summary>
[Serializable]
public class CarAttrLevelInfo
{
	public int mMaxSpeedLv;
	public int mTurboLv;
	public int mAccLv;

	/// <summary>
	/// Reads the stored form; false when it does not hold three numbers.
	/// </summary>
	public virtual bool parseToProperty(string str)
	{
		string[] parts = str.Split('_');
		if (parts.Length != 3)
			return false;
		int maxSpeedLv, turboLv, accLv;
		if (!int.TryParse(parts[0], out maxSpeedLv) || !int.TryParse(parts[1], out turboLv) || !int.TryParse(parts[2], out accLv))
			return false;
		mMaxSpeedLv = maxSpeedLv;
		mTurboLv = turboLv;
		mAccLv = accLv;
		return true;
	}

	public override string ToString()
	{
		return mMaxSpeedLv + "_" + mTurboLv + "_" + mAccLv;
	}
}
