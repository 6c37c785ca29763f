using System;

/// <summary>
/// What an eliminate race is started with: as a normal speed race, plus the warm-up time before
/// the first elimination and the time between two eliminations.
/// </summary>
[Serializable]
public class EliminateGameData
{
	public int				mTotalLap;
	public int				mAiCount;
	public int[]			mAiCarList;
	public float[]			mAiParam;
	public float[]			mAiParam2;
	public float			mWarmUpTime;
	public float			mCheckTime;
	public CareerChildData	mCCD;
	public bool				mIsStoryMode;
}
