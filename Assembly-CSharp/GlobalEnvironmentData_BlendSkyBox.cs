/*
 * Loads a skybox material by path and makes it the scene skybox. While playing, it moves the
 * material's _Blend value from the value read at Init to mEndBlend over mChangeTime.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GlobalEnvironmentData_BlendSkyBox : GlobalEnvironmentData  
{
	public GlobalEnvironmentData_BlendSkyBox() {
	}
	public GlobalEnvironmentData_BlendSkyBox(GlobalEnvironmentData_BlendSkyBox other) : base(other) {
		mSkyPath = string.Copy(other.mSkyPath);
		mEndBlend = other.mEndBlend;
	}
	public override void Init(PDTable pdTable) {
		if (null == pdTable)
			return;
		var tmp = ObjectLoader.LoadMaterial(mSkyPath);
		RenderSettings.skybox = tmp;
		mSkyBox = RenderSettings.skybox;
		if (mSkyBox)
			mDefaultBlend = mSkyBox.GetFloat("_Blend");
		mCurrentBlend = mDefaultBlend;
	}
	public override void LateUpdate(float deltaTime) {
		if (!mIsPlay)
			return;
		mTimePass += deltaTime;
		// Mathf.Lerp clamps t, so the blend reaches mEndBlend exactly once mTimePass reaches
		// mChangeTime.
		mCurrentBlend = Mathf.Lerp(mDefaultBlend, mEndBlend, mTimePass / mChangeTime);
		UpdateSkyBox();
		if (!(mTimePass < mChangeTime))
			Stop();
	}
	private void UpdateSkyBox() {
		if (!mSkyBox)
			return;
		mSkyBox.SetFloat("_Blend", mCurrentBlend);
	}
	public string mSkyPath;
	public Color mDefaultSkyColor;
	public float mDefaultBlend;
	public float mEndBlend;
	public Material mSkyBox;
	public float mCurrentBlend;
}
