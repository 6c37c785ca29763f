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
	// Until the finish sets it, the time is the game's mark of a race not finished (meets no limit).
	public float mTotalFinishTime = 5999.99f;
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
