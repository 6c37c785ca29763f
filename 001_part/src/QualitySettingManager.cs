using System;
using CarPhy;
using UnityEngine;

/// <summary>
/// The device's graphics quality, judged once from its memory: below 1 GB low, below 2 GB
/// medium, else high. Low quality uses the low-spec cube maps and no render textures; the other
/// levels leave cube maps to the real-time updater.
/// </summary>
[Serializable]
public class QualitySettingManager : Singleton<QualitySettingManager>
{
	private const int LOW_MEMORY_SIZE = 1024;

	private const int MEDIUM_MEMORY_SIZE = 2048;

	private EGAME_QUALITY mQuality = EGAME_QUALITY.HIGH;

	private int mAnisoLevel = 1;

	virtual public void Detect()
	{
		int memory = SystemInfo.systemMemorySize;
		if (memory < LOW_MEMORY_SIZE)
		{
			mQuality = EGAME_QUALITY.LOW;
		}
		else if (memory < MEDIUM_MEMORY_SIZE)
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
	/// </summary>
	virtual public void UpdateTextureAnisoLevel()
	{
		mAnisoLevel = mQuality == EGAME_QUALITY.LOW ? 0 : (mQuality == EGAME_QUALITY.MEDIUM ? 1 : 2);
	}
}
