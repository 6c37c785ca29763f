/*
 * Serializable data for career mode: each CareerData level holds CareerChildData stages, each
 * describing a map, match settings, AI opponents in CareerLevelData, timings and rewards.
 */
using System;

[Serializable]
public class CareerLevelData
{
	public int		mAiCount;
	public int[]	mAiCarList;
	public float[]	mAiSpeed;
	public float[]	mAiBehindAdd;
}

[Serializable]
public class CareerChildData
{
	public int 				mCareerLevel;
	
	// child data
	public int				mChildId;
	public int				mRecommandScores;
	public bool				mIsForward;
	public int				mStartAtPoint;
	public bool				mIsLock;
	public int				mMapId;
	public string			mMapName;
	public string			mMapDesc;
	public int				mMatchType;
	public int				mLap;
	public float[]			mTime;
	public CareerLevelData	mCareerLevelData;
	public int				mRewardCount;
	public int[]			mReward;
	
	// 导演机位
	public int mDirectorId;

	public CareerChildData()
	{
		mIsLock = true;
		// Stages start locked, with three time entries.
		mTime = new float[3];
	}
}

[Serializable]
public class CareerData
{
	public int				mLevel;
	public int				mChildCount;
	public int 				mCurProcess;
	public CareerChildData[]	mChildData;
	
	public bool				mIsLock;

	public CareerData 
		()
	{
		mIsLock = true;
	}

	/// <summary>
	/// Linear search returning the first stage on the given map, or null when none match or there
	/// are no stages.
	/// </summary>
	public virtual CareerChildData GetCareerChildData(int mapId)
	{
		if(null != mChildData && mChildData.Length >0){
			int TmpLoop = mChildData.Length;
			for(int i=0; i<TmpLoop; i++) {
				if(mChildData[i].mMapId == mapId) {
					return mChildData[i];
				}
			}
		}
		
		return null;
	}
}
