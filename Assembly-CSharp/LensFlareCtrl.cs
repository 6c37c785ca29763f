using System;
using UnityEngine;

/// <summary>
/// The sun flare seen from a car: full on the open road, gone in a tunnel, dimmed while the car is
/// a ghost (Shadow). Shadow lies over the road state and EndState lifts it again. The flare (a
/// blank placeholder) fades toward the state's brightness at FADE_SPEED a second and is hidden at 0.
/// </summary>
[Serializable]
public class LensFlareCtrl
{
	private const string LENS_FLARE_PATH = "Effect/LensFlare/LensFlare";
	public const float FADE_SPEED = 2.0f;
	public const float SHADOW_BRIGHTNESS = 0.4f;

	private GameObject mFlare;
	private ELENS_STATE mState = ELENS_STATE.Normal;
	private bool mShadow;
	private float mBrightness;

	virtual public void CreateCtrl(Transform native)
	{
		mFlare = ObjectLoader.LoadGameObject(LENS_FLARE_PATH);
		if (mFlare)
		{
			mFlare.transform.parent = native;
			mFlare.transform.localPosition = Vector3.zero;
		}
		mBrightness = GetTargetBrightness();
	}

	virtual public void UpdateState(ELENS_STATE state)
	{
		if (state == ELENS_STATE.Shadow)
			mShadow = true;
		else
			mState = state;
	}

	virtual public void EndState()
	{
		mShadow = false;
	}

	virtual public void Update(float deltaTime)
	{
		float target = GetTargetBrightness();
		if (mBrightness < target)
			mBrightness = Math.Min(target, mBrightness + FADE_SPEED * deltaTime);
		else
			mBrightness = Math.Max(target, mBrightness - FADE_SPEED * deltaTime);
		if (mFlare)
			mFlare.SetActive(mBrightness > 0);
	}

	virtual public void Destroy()
	{
		if (mFlare)
			UnityEngine.Object.Destroy(mFlare);
		mFlare = null;
	}

	private float GetTargetBrightness()
	{
		if (mShadow)
			return SHADOW_BRIGHTNESS;
		return mState == ELENS_STATE.SuiDao ? 0 : 1;
	}
}
