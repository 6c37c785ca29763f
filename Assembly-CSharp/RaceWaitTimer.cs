using System;

/// <summary>
/// One wait at a time: Begin starts it with a number, and when the time is up (in the owner's
/// updates) the owner hears OnRaceWaitTimer with that number. The owner may begin the next wait
/// from there.
/// </summary>
[Serializable]
public class RaceWaitTimer
{
	private INotifyRaceWaitTimer	mNotify;
	private bool					mBegin;
	private float					mWaitTime;
	private float					mTimePass;
	private int						mUserData;

	public RaceWaitTimer(INotifyRaceWaitTimer notify)
	{
		mNotify = notify;
	}

	public virtual void Begin(float waitTime, int userData)
	{
		mWaitTime = waitTime;
		mTimePass = 0;
		mUserData = userData;
		mBegin = true;
	}

	public virtual void End()
	{
		mBegin = false;
	}

	public virtual bool IsBegin()
	{
		return mBegin;
	}

	public virtual void Update(float deltaTime)
	{
		if (!mBegin)
			return;
		mTimePass += deltaTime;
		if (mTimePass >= mWaitTime)
		{
			mBegin = false;
			mNotify.OnRaceWaitTimer(mUserData);
		}
	}
}
