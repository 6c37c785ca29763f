/*
 * Holds one achievement's configuration as plain serializable fields. The constructor only sets
 * the name and content to empty strings, so every numeric field starts at zero.
 */
using UnityEngine;

[System.Serializable]
public class AchievementCfg {
	// config
	public uint 	mID;		// ID
	public uint 	mType;
	public uint 	mState;
	public string 	mName;
	public string 	mContent;
	public uint 	mStarCnt;
	public uint 	mTotalCnt;
	public uint 	mNextAchvID;
	public uint 	mPrevAchvID;
	public uint 	mGoldReward;
	public uint 	mDiamondReward;
	public uint 	mAchvStep;
	public AchievementCfg()
	{
		mName 		= string.Empty;
		mContent 	= string.Empty;
	}
};
