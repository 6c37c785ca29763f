using System;

/// <summary>
/// What a normal speed race is started with: its laps (0 for the mode's own), the AI cars with
/// their speed shares and catch-up factors, and the stage it is run for.
/// </summary>
[Serializable]
public class NormalSpeedGameData
{
	public int				mTotalLap;
	public int				mAiCount;
	public int[]			mAiCarList;
	public float[]			mAiParam;
	public float[]			mAiParam2;
	public CareerChildData	mCCD;
	public bool				mIsStoryMode;
}
