using System;

/// <summary>
/// What a ranked race is started with: its laps, whether obstacles are on the road, and its stage
/// settings.
/// </summary>
[Serializable]
public class RankGameData
{
	public int				mTotalLap;
	public bool				mUseHinder;
	public CareerChildData	mCCD;
}
