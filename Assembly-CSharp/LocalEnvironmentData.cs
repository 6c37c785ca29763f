/*
 * Per-object colour transition data. Init reads the starting colour from the table's currentColor
 * entry. LateUpdate blends from the start colour to the end colour over mChangeTime while playing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class LocalEnvironmentData : EnvironmentData  
{
	public LocalEnvironmentData() {
	}
	public LocalEnvironmentData(LocalEnvironmentData other) : base(other) {
	}
	public override void Init(PDTable pdTable) {
		if (null == pdTable)
			return;
		// The cast requires the table entry to hold a Color; any other value throws.
		mCurrentColor = (Color)pdTable.GetObject("currentColor");
	}
	/// <summary>
	/// Unlike the copy constructor, this also copies mCurrentColor; elapsed time and the play flag
	/// start fresh.
	/// </summary>
	public virtual LocalEnvironmentData Clone() {
		var newLocalEnvironmentData = new LocalEnvironmentData();
		newLocalEnvironmentData.mID = mID;
		newLocalEnvironmentData.mEnviromentType = mEnviromentType;
		newLocalEnvironmentData.mChangeTime = mChangeTime;
		newLocalEnvironmentData.mStartColor = mStartColor;
		newLocalEnvironmentData.mCurrentColor = mCurrentColor;
		newLocalEnvironmentData.mEndColor = mEndColor;
		return newLocalEnvironmentData;
	}
	public override void SetColor(Color start, Color end) {
		base.SetColor(start, end);
		mTimePass = 0;
	}
	public override void LateUpdate(float deltaTime) {
		if (!mIsPlay)
			return;
		mTimePass += deltaTime;
		// Color.Lerp clamps t, so once the change time has passed the colour stays at the end
		// colour and playback stops.
		mCurrentColor = Color.Lerp(mStartColor, mEndColor, mTimePass / mChangeTime);
		if (!(mTimePass < mChangeTime))
			Stop();
	}
}
