/*
 * Shows a dialog listing tasks from TaskManager as UiTask entries copied from a template and laid
 * out in a row, with a countdown refreshed about once a second. OnShow builds the list, starts
 * fade and scale animations and registers for task notifications; OnHide clears the list and
 * unregisters, so the two must stay paired. The close button starts "Hide" animations, and
 * AnimCallBack finishes the close when the one named "Hide" reports back. Clicks on other buttons
 * are passed to the UiTask that owns them, and an overdue notice rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UipTask : UiDialog, ITask {

	public UiBox mBG = null;
	public UiBox mTitleLeft = null;

	public UiTimeCount	mTime = null;

	public UiScrollList	mTaskList = null;
    public UiButton		mCloseBtn = null;
    /// <summary>
    /// Template only: it is never added as a control, but each entry is built from it and its width
    /// spaces the row.
    /// </summary>
    public UiTask       mTaskElem = null;



    /// <summary>
    /// Starts at 1.0 so the first Tick writes the countdown at once instead of waiting a second.
    /// </summary>
    float mTimeInterval = 1.0f;

	public override void Init ()
	{
	}
	
	public override void CreateChild()
	{
		AddControl( mBG );
		AddControl( mTitleLeft);
		
		AddControl( mTime );
		
		AddControl( mTaskList );
		AddControl( mCloseBtn);
	}
	
	public override void OnShow ()
	{
        CreateTaskUI();
		UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = UiPageAnimationManager.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;

        animInfo = UiPageAnimationManager.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
		
		TaskManager.Instance().RegisterNotify(this);
	}
	
	protected override void Tick (float deltaTime)
	{
		base.Tick (deltaTime);
		
		//判断时间变化
		if(mTimeInterval >= 1.0f)
		{
			mTime.SetTime(TaskManager.Instance().GetTaskTimeLeft());
			mTimeInterval = 0;
		}
		
		mTimeInterval += deltaTime;
	}
	
	public override void OnHide ()
	{
        
        mTaskList.DelAllControl();

		TaskManager.Instance().UnRegisterNotify(this);
	}

	/// <summary>
	/// SetAlpha(1.0f) undoes the fade-out so the page is not left transparent for its next showing;
	/// the cast gives null unless the current game control is GCStandaloneMain.
	/// </summary>
	public override void AnimCallBack (UiPageAnimationManager.AnimInfo animInfo)
	{
		if(animInfo.mAnimName == "Hide")
		{
			CloseModal();
			
			SetAlpha(1.0f);
			
			TaskManager.Instance().ResetPopTaskUI();
			
			GCStandaloneMain gcMain = GameCtrlManager.Instance().GetCurGameCtrl() as GCStandaloneMain;
            if (gcMain != null)
            {
                gcMain.CheckAutoShowUI();
            }
		}
	}

	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = UiPageAnimationManager.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;

        // The four size arguments are the Show popup's pairs swapped: 30,30 then 80,60 instead of
        // 80,60 then 30,30.
        animInfo = UiPageAnimationManager.Instance().AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
	}

	/// <summary>
	/// Always returns false, and OnButtonClick ignores the result.
	/// </summary>
	private bool DoButtonAction(UiControl button)
	{
		if( button == mCloseBtn )//关闭
		{
			BeginHide();
		}
        else
        {
            UiTask task = button.GetParentCtrl() as UiTask;
            if (task != null)
            {
                task.DoButtonAction(button);
            }
        }
		
		return false;
	}

    void CreateTaskUI()
    {
        float posX = 0;
        TaskManager mgr    = TaskManager.Instance();

        Dictionary<uint, Task> taskList   = mgr.GetTaskDic();

        // Clearing first keeps a rebuild, such as the one from OnTaskOverDue, from duplicating
        // entries.
        mTaskList.DelAllControl();
        foreach ( Task task in taskList.Values )
        {
            TaskCfg cfg = mgr.GetTaskCfg(task.mID);

            if (task == null || cfg == null)
            {
                continue;
            }

            // An entry is kept when its task is unlocked or finished, or accepted with mNextTaskID
            // not above zero; locked, unknown and accepted tasks with a next task are skipped.
            if (task.mState != ETaskState.State_Unlock && task.mState != ETaskState.State_Finish && (cfg.mNextTaskID > 0 || task.mState != ETaskState.State_Accepted))
            {
                continue;
            }

            UiTask uiTask  = new UiTask(mTaskElem);
            // The width is added before placing, so entries land at one, two, three widths (200,
            // 400, 600 for width 200), never at 0.
            posX += mTaskElem.GetWidth();

            uiTask.SetPos((int)posX, 0);

            uiTask.SetName(cfg.mName);
            uiTask.SetContent(cfg.mContent);
            uiTask.SetStar(cfg.mStarCnt);
            uiTask.SetTotal(task.mTotalCnt);
            // Caps the shown progress at the total, so 7 done of 5 displays 5.
            if (task.mFinishCnt > task.mTotalCnt)
            {
                uiTask.SetFinished(task.mTotalCnt);
            }
            else
            {
                uiTask.SetFinished(task.mFinishCnt);
            }
            // Rewards show at 1x when CanFristPurchase is true and 2x otherwise; a diamond reward
            // wins over gold, so a 100 gold task with no diamonds shows 200 gold at 2x.
            uint mul = (WalletManager.Instance().CanFristPurchase() ? (uint)1 : (uint)2);
            if (cfg.mDiamondReward > 0)
                uiTask.SetReward(ECurrencyType.CT_Diamond, (uint)((int)cfg.mDiamondReward * mul));
            else
                uiTask.SetReward(ECurrencyType.CT_GoldCoin, (uint)((int)cfg.mGoldReward * mul));
            uiTask.SetUserData((int)task.mID);
            uiTask.SetCanAccept(task.mState == ETaskState.State_Finish);
            uiTask.SetAcceptedFlag(task.mState == ETaskState.State_Accepted);
            uiTask.SetSpecialTaskFlag(task.mType == ETaskDataType.DT_Special_FTT);
            mTaskList.AddControl(uiTask);
        
        }

        // Recomputes the scroll area after all entries exist, so its bounds fit the new row.
        mTaskList.AutoCaclContainRect();
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type == (int)EUM_BtnClickType.LeftClick)
        {
            DoButtonAction(button);
        }
    }

    /// <summary>
    /// The finished and accepted notices leave the list as it is; only OnTaskOverDue rebuilds it.
    /// </summary>
    public override void OnTaskFinished(uint id)
    {
    }
    
    public override void OnTaskAccepted(uint id)
    {
    }

    public override void OnTaskOverDue()
    {
        CreateTaskUI();
    }



	public  override void Main()
	{
		
	}
}
