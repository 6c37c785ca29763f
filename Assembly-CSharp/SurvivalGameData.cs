using System;

/// <summary>
/// What a survival race (alone against the clock) is started with: its laps, its time limit and
/// the stage it is run for.
/// </summary>
[Serializable]
public class SurvivalGameData
{
	public int				mTotalLap;
	public float			mTotalTime;
	public CareerChildData	mCCD;
	public bool				mIsStoryMode;
}
