
/// <summary>
/// One task in the player's daily bag: what it counts (type and key), how far it got and its state.
/// </summary>
[System.Serializable]
public class Task {
	public uint				mID;
	public ETaskDataType	mType;
	public uint				mKey;		// which counter of the type: match mode, item or currency id
	public ETaskState		mState;
	public uint				mFinishCnt;	// the finish count
	public uint				mTotalCnt;	// total finish count
	public Task()
	{
		mType	= ETaskDataType.DT_None;
		mState	= ETaskState.State_Lock;
	}
};
