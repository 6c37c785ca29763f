/*
 * Fades in the material of a LineRenderer found under the effect object. Init captures that
 * material. ReBorn resets the fade to transparent only while the effect is hidden, so replaying a
 * visible effect keeps its current colour. Update runs the base lifetime check before fading.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SpeedUpEffect : CarEffect
{
	private const float FadeInTime 			= 0.5f;	// 0.5秒内淡入
	private float 		mTimePass			= 0;	// 计时器
	private Material 	mFadeMaterial;				// 淡入材质
	private Color		mFadeColor			= new Color(0,0,0,0);
	private Color 		mTargetColor		= new Color(1,1,1,1);
	public override void Terminate()
	{
		base.Terminate();
		mFadeMaterial = null;
	}
	public override void ReBorn()
	{
		base.ReBorn();
		// 重生时需要重置
		if ( !IsShow() )
		{
			mTimePass = 0;
			mFadeColor.a = 0;
			if ( mFadeMaterial )
				mFadeMaterial.SetColor("_Color", mFadeColor);
		}
	}
    public override void Update(float deltaTime)
    {
		if (!IsShow())
			return ;
		base.Update(deltaTime);
		FadeIn( deltaTime );
	}
	protected override void Init()
	{
		if ( !mNativeObj )
			return ;
		LineRenderer lr = mNativeObj.GetComponentInChildren<LineRenderer>() as LineRenderer;
		if ( !lr )
			return ;
		mFadeMaterial = lr.material;
		mFadeMaterial.hideFlags = HideFlags.DontSave;
	}
	// 淡入
	private void FadeIn(float deltaTime)
	{
		if ( mFadeMaterial == null)
			return ;
		mTimePass 	+= deltaTime;
		// The t value grows each frame and Lerp clamps it, so the colour becomes opaque white once
		// mTimePass reaches 0.5 s.
		mFadeColor 	= Color.Lerp(mFadeColor, mTargetColor, mTimePass / FadeInTime);
		if ( mFadeMaterial )
			mFadeMaterial.SetColor("_Color", mFadeColor);
	}
}
