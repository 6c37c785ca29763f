using System;

/// <summary>
/// The time left in a race against the clock. Set the time, then the count runs down from when it
/// starts; at zero the listener hears CountEnd.
/// </summary>
[Serializable]
public class UipSurvival : UiPage
{
	public UiTimeCount	mTime;

	protected ICountDown	mCountDown;
	protected float			mTimeLeft;
	protected bool			mCounting;

	public override void CreateChild()
	{
		AddControl(mTime);
	}

	public virtual void Register(ICountDown countDown)
	{
		mCountDown = countDown;
	}

	public virtual void SetTotalTime(float totalTime)
	{
		mTimeLeft = totalTime;
		mTime.SetTime(mTimeLeft);
	}

	public virtual void StartCountDown()
	{
		mCounting = true;
		Show();
	}

	public virtual void StopCountDown()
	{
		mCounting = false;
	}

	protected override void Tick(float deltaTime)
	{
		if (!mCounting)
			return;
		mTimeLeft -= deltaTime;
		if (mTimeLeft <= 0)
		{
			mTimeLeft = 0;
			mCounting = false;
		}
		mTime.SetTime(mTimeLeft);
		if (!mCounting)
			mCountDown.CountEnd();
	}
}
