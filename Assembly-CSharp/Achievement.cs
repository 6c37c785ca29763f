using UnityEngine;

[System.Serializable]
public class Achievement {
	// config
	public uint 			mID;		// ID
	public EAchvDataType	mType;
	public EAchvState 		mState;
	public uint				mFinishCnt; // the finish count
	public uint				mTotalCnt;	// total finish count
	public Achievement() 
	{
		mType 	= EAchvDataType.DT_None;
		mState 	= EAchvState.State_Lock;
	}
	public virtual void Main () {}
};
