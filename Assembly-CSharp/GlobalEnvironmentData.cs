/*
 * Blends mCurrentColor from the start colour to the end colour over mChangeTime seconds while
 * playing, then stops.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GlobalEnvironmentData : EnvironmentData  
{
	public GlobalEnvironmentData() {
	}
	public GlobalEnvironmentData(GlobalEnvironmentData other) : base(other) {
	}
	public override void SetColor(Color start, Color end) {
		base.SetColor(start, end);
		// Restarting the timer makes each new colour pair blend from the beginning.
		mTimePass = 0;
	}
	public override void LateUpdate(float deltaTime) {
		if (!mIsPlay)
			return;
		mTimePass += deltaTime;
		// Color.Lerp clamps t; with mChangeTime 2, one second in gives the midpoint, and at 2
		// seconds or more the colour is the end colour and playback stops.
		mCurrentColor = Color.Lerp(mStartColor, mEndColor, mTimePass / mChangeTime);
		if (!(mTimePass < mChangeTime))
			Stop();
	}
}
