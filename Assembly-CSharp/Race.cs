using System;

/// <summary>
/// One race: how many laps it runs and its clock, which runs from the start to the end.
/// </summary>
[Serializable]
public class Race
{
	private int		mTotalLap;
	private float	mCurrentTime;
	private bool	mRunning;

	public Race(int totalLap)
	{
		mTotalLap = totalLap;
	}

	public virtual int GetTotalLap()
	{
		return mTotalLap;
	}

	public virtual float GetCurrentTime()
	{
		return mCurrentTime;
	}

	public virtual void Begin()
	{
		mCurrentTime = 0;
		mRunning = true;
	}

	public virtual void End()
	{
		mRunning = false;
	}

	public virtual void Update(float deltaTime)
	{
		if (mRunning)
			mCurrentTime += deltaTime;
	}
}
