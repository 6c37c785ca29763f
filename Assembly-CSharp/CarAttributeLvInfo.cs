using System;

/// <summary>
/// What raising each attribute of a car from one level to the next costs, in coins.
/// </summary>
[Serializable]
public class CarAttributeLvInfo
{
	public int mMaxSpeedSpend;
	public int mTurboSpend;
	public int mAccSpend;
}
