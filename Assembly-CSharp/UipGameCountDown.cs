using System;
using UnityEngine;

/// <summary>
/// The start of a race: 3, 2, 1 a second each, then the start picture, when the race starts and
/// the listener hears it; the page goes a second later.
/// </summary>
[Serializable]
public class UipGameCountDown : UiPage
{
	private const int COUNT_FROM = 3;
	private const float START_SHOW_TIME = 1.0f;

	public UiNumber	mNumber;
	public UiBox	mStart;

	private INotifyMatchBeginCountDown mNotify;
	private bool	mBegin;
	private float	mTimePass;
	private bool	mStarted;

	public override void CreateChild()
	{
		AddControl(mNumber);
		AddControl(mStart);
	}

	public virtual void SetNotifyMatchBeginCountDown(INotifyMatchBeginCountDown notify)
	{
		mNotify = notify;
	}

	public virtual bool IsBegin()
	{
		return mBegin;
	}

	public override void BeginCountDown()
	{
		mBegin = true;
		mStarted = false;
		mTimePass = 0;
		mNumber.SetCurValue(COUNT_FROM);
		mNumber.Show();
		mStart.Hide();
		Show();
	}

	public override void EndCountDown()
	{
		mBegin = false;
		Hide();
	}

	protected override void Tick(float deltaTime)
	{
		if (!mBegin)
			return;
		mTimePass += deltaTime;
		if (mTimePass < COUNT_FROM)
		{
			mNumber.SetCurValue(Mathf.CeilToInt(COUNT_FROM - mTimePass));
			return;
		}
		if (!mStarted)
		{
			mStarted = true;
			mNumber.Hide();
			mStart.Show();
			mNotify.OnMatchBeginCountDown();
		}
		if (mTimePass >= COUNT_FROM + START_SHOW_TIME)
			EndCountDown();
	}
}
