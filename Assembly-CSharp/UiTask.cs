/*
 * Represents one task card in a task list. It shows the task name, description, star count, a
 * progress bar with a finished/total label, a reward icon and amount, an accept button and an
 * accepted mark, and uses a different background for special tasks. The card keeps its task ID in
 * its user data. RefreshUI looks up the task and its config in TaskManager and drives each setter
 * from them. DoButtonAction passes acceptance of a finished task to TaskManager, moves the card to
 * the config's next task ID if one is set, and then refreshes.
 */
using System;
using UnityEngine;

[Serializable]
public class UiTask : UiControl
{
	/// <summary>
	/// Fixed at 3 in both constructors, and used to size mStar.
	/// </summary>
	private readonly int STAR_MAX;
    public UiBox mBg;
    public UiBox[] mStar;
    public UiLabel mName;
    public UiLabel mContentText;
    public UiProcessBar mProgress;
    public UiLabel mTaskStateLbl;
    public UiLabel mRewardLbl;
    public UiBox mRewardBg;
    public UiButton mAcceptBtn;
    public UiBox mAcceptedFlag;

	public Texture2D mNormalTaskTex;
	public Texture2D mSpecialTaskTex;
	public Texture2D mAcptEnableBtnTex;
	public Texture2D mAcptDisableBtnTex;
	public Texture2D mDiamondTex;
	public Texture2D mGoldCoinTex;

	protected	int	mFinishCnt;
	protected	int	mTotalCnt;

    public UiTask()
    {
		STAR_MAX = 3;
        mStar = new UiBox[STAR_MAX];
    }

    public UiTask(UiTask other)
        : base(other)
    {
		STAR_MAX = 3;
        mStar = new UiBox[STAR_MAX];

        this.mBg = new UiBox(other.mBg);
        this.mName = new UiLabel(other.mName);
        this.mContentText = new UiLabel(other.mContentText);
        this.mProgress = new UiProcessBar(other.mProgress);
        this.mTaskStateLbl = new UiLabel(other.mTaskStateLbl);
        this.mRewardLbl = new UiLabel(other.mRewardLbl);
        this.mRewardBg = new UiBox(other.mRewardBg);
        this.mAcceptBtn = new UiButton(other.mAcceptBtn);
        this.mAcceptedFlag = new UiBox(other.mAcceptedFlag);

		// Copies only as many stars as both arrays hold, so a shorter source array leaves the
		// remaining slots null.
		int temp = Mathf.Min(this.mStar.Length, other.mStar.Length);
        for (int i = 0; i < temp; ++i)
            this.mStar[i] = new UiBox(other.mStar[i]);


        this.mNormalTaskTex = other.mNormalTaskTex;
        this.mSpecialTaskTex = other.mSpecialTaskTex;
        this.mAcptEnableBtnTex = other.mAcptEnableBtnTex;
        this.mAcptDisableBtnTex = other.mAcptDisableBtnTex;
        this.mDiamondTex = other.mDiamondTex;
        this.mGoldCoinTex = other.mGoldCoinTex;
    }

    public override void CreateChild()
    {
        this.AddChild(mBg);
        this.AddChild(mStar);
        this.AddChild(mName);
        this.AddChild(mContentText);
        this.AddChild(mProgress);
        this.AddChild(mTaskStateLbl);
        this.AddChild(mRewardLbl);
        this.AddChild(mRewardBg);
        this.AddChild(mAcceptBtn);
        this.AddChild(mAcceptedFlag);
    }
   
	//---------------------UiCallerInterface-------------------
	override public void	SetName(string name)				{ mName.SetText(name);}
	virtual public void		SetContent(string content)			{ mContentText.SetText(content);}
	/// <summary>
	/// 任务红色星星数量
	/// </summary>
	/// <param name="starCnt"> 需要显示的红色星星数量</param>
	virtual public void		SetStar(uint starCnt)
	{
		// Counts above the slot count are clamped. Slots with an index below starCnt are shown and
		// the rest are hidden; for example, 2 shows slots 0 and 1 and hides slot 2.
		if (starCnt > mStar.Length)
			starCnt = (uint)mStar.Length;

		for (int i = 0; i < mStar.Length; ++i)
			mStar[i].SetVisible(i < starCnt);
	}
    virtual public void		SetFinished(uint finish)
    {
		// The finished count is stored so SetTotal can rebuild the same "finished / total" label.
		// The label text comes out the same whichever of the two setters runs last.
		mFinishCnt = (int)finish;
        mProgress.SetCurValue(finish);
        mTaskStateLbl.SetText(mFinishCnt + " / " + mTotalCnt);
    } 
    virtual public void		SetTotal(uint total)
    {
        mTotalCnt = (int)total;
        // Resets the bar range to 0 to total. RefreshUI calls this before SetFinished, so the
        // current value is applied against the new range.
        mProgress.SetMinMaxValue(0, total);
        mTaskStateLbl.SetText(mFinishCnt + " / " + mTotalCnt);
    }
    virtual public void		SetReward(ECurrencyType rewardType, uint reward)
    {
        if (rewardType == ECurrencyType.CT_GoldCoin)
            mRewardBg.SetTexture(mGoldCoinTex);
        else
            mRewardBg.SetTexture(mDiamondTex);
        mRewardLbl.SetText(reward.ToString());
    }
    virtual public void		SetCanAccept(bool canAcpt)			{ this.mAcceptBtn.Enable(canAcpt);}
    virtual public void		SetAcceptedFlag(bool isAcpted)
    {
        this.mAcceptedFlag.SetVisible(isAcpted);
        if (isAcpted)
            mAcceptBtn.SetTextureDisable(mAcptDisableBtnTex);
        else
            mAcceptBtn.SetTextureDisable(mAcptEnableBtnTex);
    }
    virtual public void		SetSpecialTaskFlag(bool isSTask)
    {
        if (isSTask)
            mBg.SetTexture(mSpecialTaskTex);
        else
            mBg.SetTexture(mNormalTaskTex);
    }

 
	//---------------------------------------------------------
    virtual public void RefreshProBar()
    {
        // Applies the stored counts to the bar again, setting the range first and then the value.
        mProgress.SetMinMaxValue(0, (uint)mTotalCnt);
        mProgress.SetCurValue((uint)mFinishCnt);
    }
    virtual public void RefreshUI()
    {
        // Treats user data of zero or less as task ID 0.
        int taskID = (GetUserData() <= 0) ? 0 : GetUserData();
        Task task = TaskManager.Instance().GetTaskFromBag((uint)taskID);
        TaskCfg taskCfg = TaskManager.Instance().GetTaskCfg((uint)taskID);
        if (task == null || taskCfg == null)
            return;

        SetName(taskCfg.mName);
        SetContent(taskCfg.mContent);
        SetStar(taskCfg.mStarCnt);
        SetTotal(task.mTotalCnt);
        // Caps progress at the total, so 7 finished out of 5 is shown as "5 / 5".
        if (task.mFinishCnt > task.mTotalCnt)
            SetFinished(task.mTotalCnt);
        else
            SetFinished(task.mFinishCnt);

        // The reward shown is doubled when CanFristPurchase returns false and left unchanged when
        // it returns true. For example, a configured reward of 50 displays as 100 in the first
        // case.
        float rewardTimes = (WalletManager.Instance().CanFristPurchase()) ? 1f : 2f;
        // A diamond reward takes priority, and the gold reward is shown only when the diamond
        // reward is zero or less.
        if(taskCfg.mDiamondReward > 0) 
            SetReward(ECurrencyType.CT_Diamond, (uint)(taskCfg.mDiamondReward * rewardTimes));
        else
            SetReward(ECurrencyType.CT_GoldCoin, (uint)(taskCfg.mGoldReward * rewardTimes));
        // Writes the task's own ID, taken from the bag entry, back into the user data.
        SetUserData((int)task.mID);
        // The button is enabled only for finished tasks. For an accepted task, SetAcceptedFlag
        // shows the mark and sets mAcptDisableBtnTex as the button's disabled texture.
        SetCanAccept(task.mState == ETaskState.State_Finish);
        SetAcceptedFlag(task.mState == ETaskState.State_Accepted);
        SetSpecialTaskFlag(task.mType == ETaskDataType.DT_Special_FTT);
    }

    virtual public void DoButtonAction(UiControl button)
    {
        if (button == mAcceptBtn)
        {
            int taskID = (GetUserData() <= 0) ? 0 : GetUserData();
            Task task = TaskManager.Instance().GetTaskFromBag((uint)taskID);
            TaskCfg taskCfg = TaskManager.Instance().GetTaskCfg((uint)taskID);
            if (task == null || taskCfg == null)
                return;

            // The task state is checked again at click time, so a press does nothing unless the
            // task is finished.
            if (task.mState == ETaskState.State_Finish)
            {
                TaskManager.Instance().OnTaskAccepted((uint)taskID);
                // Without a next ID the card keeps its current ID, so the refresh shows the same
                // task in its new state.
                if (taskCfg.mNextTaskID > 0)
                    SetUserData((int)taskCfg.mNextTaskID);

                RefreshUI();
            }
        }
    }

	/// <summary>
	/// The offset is passed only to the accept button, and the base implementation is not called.
	/// </summary>
	override public void		SetScrollOffset(Vector2 offset)				{ mAcceptBtn.SetScrollOffset(offset); }

    public override void OnProcessResume()
    {
        // Only the four labels get the resume call.
        mName.OnProcessResume();
        mContentText.OnProcessResume();
        mTaskStateLbl.OnProcessResume();
        mRewardLbl.OnProcessResume();
    }

    public override void Main()
    {
        
    }
}
