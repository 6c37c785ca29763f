using System;
using CarPhy;
using UnityEngine;

/// <summary>
/// The device's graphics quality, judged once from its screen: smaller than 800 x 480 low,
/// smaller than the 1200 x 720 layout medium, else high. Low quality uses the low-spec cube maps
/// and no render textures; the other levels leave cube maps to the real-time updater.
/// </summary>
[Serializable]
public class QualitySettingManager : Singleton<QualitySettingManager>
{
	private const int LOW_SCREEN_PIXELS = 800 * 480;

	private const int MEDIUM_SCREEN_PIXELS = 1200 * 720;

	private EGAME_QUALITY mQuality = EGAME_QUALITY.HIGH;

	private int mAnisoLevel = 1;

	virtual public void Detect()
	{
		int pixels = Screen.width * Screen.height;
		if (pixels < LOW_SCREEN_PIXELS)
		{
			mQuality = EGAME_QUALITY.LOW;
		}
		else if (pixels < MEDIUM_SCREEN_PIXELS)
		{
			mQuality = EGAME_QUALITY.MEDIUM;
		}
		else
		{
			mQuality = EGAME_QUALITY.HIGH;
		}
	}

	virtual public EGAME_QUALITY GetCurrentQuailty()
	{
		return mQuality;
	}

	virtual public EUPDATE_CUBE_MAP_TYPE GetCubemapUpdateType()
	{
		return mQuality == EGAME_QUALITY.LOW ? EUPDATE_CUBE_MAP_TYPE.LOW_SPEC : EUPDATE_CUBE_MAP_TYPE.None;
	}

	virtual public bool IsUseRenderTexture()
	{
		return mQuality != EGAME_QUALITY.LOW;
	}

	/// <summary>
	/// The anisotropic filtering level for the scene's textures: none on low quality, 2 on high.
	/// (The engine stand-in's textures have no filtering to set.)
	/// </summary>
	virtual public void UpdateTextureAnisoLevel()
	{
		mAnisoLevel = mQuality == EGAME_QUALITY.LOW ? 0 : (mQuality == EGAME_QUALITY.MEDIUM ? 1 : 2);
	}
}
