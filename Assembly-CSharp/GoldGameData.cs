using System;

/// <summary>
/// What a gold race (coins against the clock) is started with: its lap limit, its time and its
/// stage.
/// </summary>
[Serializable]
public class GoldGameData
{
	public int				mTotalLap;
	public float			mTotalTime;
	public CareerChildData	mCCD;
}
