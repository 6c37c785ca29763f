using System;
using UnityEngine;

/// <summary>
/// One race map as config/Level/LevelData describes it: the scene level it loads, the indicator
/// setting it uses, its preview picture and the spacing of its random hinders.
/// </summary>
[Serializable]
public class LevelData
{
	public int		mLevelID;
	public string	mSettingName;
	public string	mMapTexture;
	public int		mHinderDistance;

	public virtual int GetLevelID()
	{
		return mLevelID;
	}

	public virtual int GetHinderDistance()
	{
		return mHinderDistance;
	}

	public virtual Texture2D GetMapTexture()
	{
		return ObjectLoader.LoadTexture2D(mMapTexture);
	}
}
