
/// <summary>
/// A task as config/TaskSys/TaskCfg describes it.
/// </summary>
[System.Serializable]
public class TaskCfg {
	public uint		mID;
	public uint		mType;
	public uint		mKey;
	public uint		mState;
	public string	mName;
	public string	mContent;
	public uint		mStarCnt;
	public uint		mTotalCnt;
	public uint		mNextTaskID;
	public uint		mPrevTaskID;
	public uint		mGoldReward;
	public uint		mDiamondReward;
	/// <summary>
	/// Both strings start empty rather than null, so a row without a name or content still reads as
	/// empty text; every number starts at 0.
	/// </summary>
	public TaskCfg()
	{
		mName		= string.Empty;
		mContent	= string.Empty;
	}
};
