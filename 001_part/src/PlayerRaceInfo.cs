using System;

/// <summary>
/// A player's standing in the current race. The distance run is the car's progress along the
/// racing line, set by the player each update; the race keeps the lap, the times and the finish.
/// </summary>
[Serializable]
public class PlayerRaceInfo
{
	public int mCurLap;
	public float mCurLapTime;
	public float mTotalFinishTime;
	public bool mIsFinish;
	public float mRunDistance;
	public float mRaceLength;

	public PlayerRaceInfo()
	{
	}

	public virtual bool IsFinish()
	{
		return mIsFinish;
	}

	public virtual int GetCurLap()
	{
		return mCurLap;
	}

	public virtual float GetTotalFinishTime()
	{
		return mTotalFinishTime;
	}

	public virtual void SetTotalFinishTime(float time)
	{
		mTotalFinishTime = time;
	}

	public virtual float GetRestDistance()
	{
		return mRaceLength - mRunDistance;
	}
}
