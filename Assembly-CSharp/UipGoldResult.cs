/*
 * Shows the end-of-race result page, for story races (ShowResult) and quick matches
 * (ShowQuickResult). Those methods set the win/lose titles, star icons, rank texture and target
 * gold and chest counts, then call Show. OnShow sets the lose tip and the double-reward buttons
 * and registers the page with the ranker, privilege and share managers; OnHide unregisters it.
 * When the "Show" animation ends, AnimCallBack turns on the count-up that Tick runs. mStroyMode
 * and mIsWin, written by the Show* methods, decide which manager DoNext and DoBackToMainMenu use.
 */
using UnityEngine;

[System.Serializable]
public class UipGoldResult : UiPage,IDoubleReward,IRanker,IShare
{
public UiBox mBackGroundImage = null;
public UiBox mRaceTimeText = null;
public UiBox mBestTimeText = null;
public UiBox mGoldGetText = null;
public UiBox mPickChestText = null;

public UiTimeCount	mRaceTimeNum = null;
public UiTimeCount	mBestTimeNum = null;
public UiNumber		mGoldGet	 = null;
public UiNumber		mPickChest 	 = null;

public UiBox		mItemBg		 = null;
public UiBox		mLeftItemBg  = null;
public UiBox		mRightItemBg = null;

public UiBox		mWinTitle	 = null;
public UiBox		mLostTitle	 = null;
public UiBox        mNotFinish   = null;

public UiNumber	    mRank = null;

public UiAnimLabel	mLoseTips	 = null;

public UiButton		mBtnMainMenu = null;

public UiBox		mLine		 = null;
public UiBox		mLine2		 = null;

public UiBox[]		mGetStarList = null;
public UiBox		mChestBox  	 = null;
public UiAnimLabel	mChestLabel  = null;

public UiBox    	mAmazingBox  = null;

public UiBox        mDoubleBox   = null;
public UiToggleBox  mBtnOpenChest= null;
public UiToggleBox  mBtnPurchase = null;

public UiBox        mReward      = null;
public UiButton     mBtnShare    = null;
public Texture2D[] mAmazingTexture;
/// <summary>
/// True after ShowResult and false after ShowQuickResult; selects CareerManager or
/// QuickMatchManager in the lose tip and navigation paths.
/// </summary>
private bool mStroyMode = false;
private bool mIsWin = false;
/// <summary>
/// Length in seconds of the gold and chest count-up; Tick divides elapsed time by it.
/// </summary>
private float mTotalTime = 1.0f;
private float mTimePass = 0.0f;
/// <summary>
/// Set by AnimCallBack so the count-up in Tick waits until the show animation has finished.
/// </summary>
private bool mPlay = false;
/// <summary>
/// Target values for the count-up, cast from the int arguments of the Show* methods.
/// </summary>
private uint  mGetMoneyCount = 0;
private uint  mGetChestCount = 0;
/// <summary>
/// Registers every child control with the page, including the whole star array in one call.
/// </summary>
public override void CreateChild()
{
    AddControl(mBackGroundImage);
    AddControl(mItemBg);
    AddControl(mLeftItemBg);
    AddControl(mRightItemBg);
    AddControl(mWinTitle);
    AddControl(mLostTitle);
    AddControl(mLine);
    AddControl(mLine2);
    AddControl(mBtnMainMenu);
    AddControl(mRank);
    AddControl(mNotFinish);
    AddControl(mGetStarList);
    AddControl(mLoseTips);
    AddControl(mChestBox);
    AddControl(mChestLabel);
    AddControl(mAmazingBox);
    AddControl(mDoubleBox);
    AddControl(mBtnOpenChest);
    AddControl(mBtnPurchase);

    AddControl(mRaceTimeText);
    AddControl(mBestTimeText);
    AddControl(mGoldGetText);
    AddControl(mPickChestText);

    AddControl(mRaceTimeNum);
    AddControl(mBestTimeNum);
    AddControl(mGoldGet);
    AddControl(mPickChest);

    AddControl(mBtnShare);
    AddControl(mReward);
}
	public override void OnShow()
	{
        // Both animations use the name "Show", which is the name AnimCallBack checks to start the
        // count-up.
        Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad,
            80, 60, 30, 30, 0.2f, 0.2f);
        mBackGroundImage.SetTexture(Singleton<UiManager>.Instance().GetBlackTexture());
    // On a loss, story mode uses RemindLoseTip, which changes the text only for one career stage;
    // other modes take a general tip from HelpTipsManager.
    if (mIsWin == false)
    {
        if (mStroyMode)
        {
            RemindLoseTip();
        }
        else
        {
            mLoseTips.SetText(HelpTipsManager.Instance().GetLoseTips());
        }
        mLoseTips.Show();
    }
    else
    {
        mLoseTips.Hide();
    }

    // The open-chest button is always visible here, so centering below runs exactly when the
    // purchase button is hidden.
    mBtnOpenChest.SetVisible(true);
    mBtnPurchase.SetVisible(!WalletManager.Instance().CanDoubleReward());
    mDoubleBox.SetVisible(WalletManager.Instance().CanDoubleReward());
    // The condition holds when exactly one of the two buttons is visible; that button is centered,
    // e.g. page width 800 and button width 200 give x = 300.
    if ((!mBtnOpenChest.IsVisible() && mBtnPurchase.IsVisible() )
        || (mBtnOpenChest.IsVisible() && !mBtnPurchase.IsVisible()))
    {
        var pageToAlign  = mBtnOpenChest.IsVisible() ? mBtnOpenChest : mBtnPurchase;

        if(pageToAlign != null)
        {
            pageToAlign.SetX((GetWidth()-pageToAlign.GetWidth())/2);
        }
    }
    // These three registrations are undone in OnHide.
    PlayerRankerManager.Instance().RegisterNotify(this);
	PrivilegeManager.Instance().RegisterNotify(this);
    Singleton<ShareManager>.Instance().RegisterNotify(this);
    // The share reward badge shows only if nothing was shared today; OnShareSuccess hides it after
    // a share.
    mReward.SetVisible(!Singleton<ShareManager>.Instance().IsShareToday());
}

    public override void OnHide()
    {
		PlayerRankerManager.Instance().UnRegisterNotify(this);
		PrivilegeManager.Instance().UnRegisterNotify(this);
        Singleton<ShareManager>.Instance().UnRegisterNotify(this);
    }

    public override void ShowContinueButton() { }

    public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
    {
            // Starts the number count-up and plays the star and rank-badge animations once the
            // page has finished appearing.
            if (animInfo.mAnimName == "Show")
            {
                mPlay = true;
                for(int i = 0 ;i < mGetStarList.Length;i ++)
                {
                    mGetStarList[i].PlayScaleAnim();
                    mGetStarList[i].PlayFadeAnimEx();
                }
                mAmazingBox.PlayScaleAnim();
                mAmazingBox.PlayFadeAnim();
            }
    }

    /// <summary>
    /// Mathf.Lerp clamps its t to 0..1, so values rise in a straight line and then hold at the
    /// target. Example: target 500, mTotalTime 1, mTimePass 0.4 gives 200, and the int cast
    /// truncates fractions.
    /// </summary>
    protected override void Tick(float deltaTime)
    {
        if (mPlay)
        {
            mTimePass = mTimePass + deltaTime;
            int tmpMoneyCount = (int)Mathf.Lerp(0, mGetMoneyCount,mTimePass/mTotalTime);
            mGoldGet.SetCurValue(tmpMoneyCount);

            int tmpChestCount = (int)Mathf.Lerp(0, mGetChestCount,mTimePass/mTotalTime);
            mPickChest.SetCurValue(tmpChestCount);
        }
    }
    

	public override void ShowQuickResult( bool isWin, bool newRecord, float time, int rank, int getChest, int getMoney, float bestTime )
	{
		mStroyMode = false;
		mIsWin = isWin;
    	if ( isWin )
    	{
        	mWinTitle.Show();
        	mLostTitle.Hide();
			// A win adds one chest through PlayerInfoManager before the chest box is shown.
			PlayerInfoManager.Instance().ChestAddition(1);
 
        	mChestBox.Show();
        	mChestLabel.Show();
            mNotFinish.Hide();
    	}
    	else
    	{
        	mLostTitle.Show();
        	mWinTitle.Hide();
        	mChestBox.Hide();
        	mChestLabel.Hide();
            mNotFinish.Show();
    	}
		int star = 0;
		// Rank 1 gives 3 stars, rank 2 gives 2, rank 3 gives 1; a loss or rank above 3 gives none.
		if ( rank <= 3 )
			star = isWin ? 3-rank+1 : 0;

        // Wins use texture rank-1 and losses use index 3, so mAmazingTexture needs at least four
        // entries and a winning rank must be a valid index plus one.
        mAmazingBox.SetTexture(mAmazingTexture[isWin ? rank-1 : 3]);
        // i runs 1..3 and maps to list slots 0..2, so mGetStarList must hold at least three stars.
        for ( int i = 1; i <= 3; ++i )
		{
			if ( i <= star )
				mGetStarList[i-1].Show();
			else
				mGetStarList[i-1].Hide();
		}
        CareerChildData child = QuickMatchManager.Instance().GetLastCareerChildData();
        // The toast path is taken for first place unless the last quick-match stage has child id
        // 9.
        if(child!= null && 1 == rank  && 9 != child.mChildId)
        {
            ShowToast();
        }
		mGetMoneyCount = (uint)getMoney;
		mGetChestCount = (uint)getChest;

        // Both counters start at zero so the count-up in Tick begins from nothing.
        mPickChest.SetCurValue(0);
        mGoldGet.SetCurValue(0);
    	mRaceTimeNum.SetTime(time);
		mBestTimeNum.SetTime(bestTime);
    	Show();
        // Runs after Show, with the same child data used for the toast check.
        QuickMatchManager.Instance().CheckCarBag(child,mIsWin);
	}

	public override void ShowResult(bool isWin, bool newRecord, float time, int rank, int getMoney, float bestTime)
	{
        // Story mode is set here and cleared again by ShowQuickResult, so only story results
        // follow the story branches in OnShow, DoNext and DoBackToMainMenu.
        mStroyMode = true;
        mIsWin = isWin;
		mGetMoneyCount = (uint)getMoney;
		if (isWin)
		{
			mWinTitle.Show();
			mLostTitle.Hide();
			// As in the quick path, a story win adds one chest.
			PlayerInfoManager.Instance().ChestAddition(1);
		
			mChestBox.Show();
			mChestLabel.Show();
			mNotFinish.Hide();
		}
		else
		{
			mLostTitle.Show();
			mWinTitle.Hide();
			mChestBox.Hide();
			mChestLabel.Hide();
			mNotFinish.Show();
		}
		int star = 0;
		if (rank <= 3)
			star = isWin ? 3 - rank + 1 : 0;
		
		mAmazingBox.SetTexture(mAmazingTexture[isWin ? rank - 1 : 3]);
		
		for (int i = 1; i <= 3; ++i)
		{
			if (i <= star)
				mGetStarList[i - 1].Show();
			else
				mGetStarList[i - 1].Hide();
		}
		CareerChildData child = CareerManager.Instance().GetLastCareerChildData();
        // Losing a level-1 career stage is recorded with that stage's child id.
        if (child != null &&1 == child.mCareerLevel) 
        {
            if (isWin == false)
            {
                CareerManager.Instance().UpdateLoseFirstGame(child.mChildId);
            }
        }
        // child is read here only after the same null check used just above.
        if(child != null && 1 == rank && (child.mCareerLevel != 4 || child.mMatchType != 4))
        {
            // Taken for first place unless career level and match type are both 4.
            ShowToast();
        }
		// Only story results set the rank number; ShowQuickResult leaves it as it was.
		mRank.SetCurValue(rank);
		
        

        mGoldGet.SetCurValue(0);
		mPickChest.SetCurValue(0);
		Show();
        CareerManager.Instance().CheckCarBag(child , mIsWin);
		// Test-drive detection starts only after a loss, but the test-drive reset runs on every
		// story result.
		if (!mIsWin)
			TestDriveManager.Instance().BeginDetect(child);
		TestDriveManager.Instance().ResetTestDrive();
	}
    /// <summary>
    /// Sets only the titles and shows the page; stars, counts, texture and mode stay as the last
    /// full result call left them.
    /// </summary>
    public override void ShowResult( bool isWin )
    {
        if ( isWin )
        {
            mWinTitle.Show();
            mLostTitle.Hide();
        }
        else
        {
            mLostTitle.Show();
            mWinTitle.Hide();
        }
        Show();
    }
    /// <summary>
    /// Returns early unless this is a story-mode loss with known stage data; only career level 1,
    /// child 2 gets message 1108, and otherwise the tip text stays unchanged.
    /// </summary>
    private void RemindLoseTip()
    {
        if(mStroyMode == false || mIsWin)
        {
            return;
        }
        CareerChildData child = CareerManager.Instance().GetLastCareerChildData();
        if(child == null)
        {
            return;
        }
        if(1 == child.mCareerLevel && 2 == child.mChildId)
        {
            mLoseTips.SetText(GameMessageManager.Instance().GetString(1108));
        }
        else
        {
            return;
        }

    }
	/// <summary>
	/// Dispatches by comparing the button reference with each field; it returns false on every
	/// path.
	/// </summary>
	private bool DoButtonAction( UiControl button )
	{
		if ( button == mBtnMainMenu)
		{
			DoBackToMainMenu();
		}
        else if(button == mBtnOpenChest)
        {
            DoOpenChest();
        }
        else if(button == mBtnPurchase)
        {
            DoPurchase();
        }
        else if(button == mBtnShare)
        {
            DoShare();
        }
		return false;
	}
    private void DoShare()
    {
        Singleton<ShareManager>.Instance().ShareToWX(1001);
    }
    private void DoOpenChest()
    {
        ChestManager.Instance().ShowChestPage();
    }
    private void DoPurchase()
    {
        WalletManager.Instance().OrderDoubleReward();
    }
	private void DoRestart()
	{
		// In tutorial mode the restart is replaced by a toast with message 1109.
		if ( EGameCtrlMode.Tutorial == Singleton<GameCtrlManager>.Instance().GetCurMode() )
		{
			RemindTutorial( GameMessageManager.Instance().GetString(1109) );
		}
		else
		{
			Singleton<GameCtrlManager>.Instance().RestartMatch();
		}
	}

	private void RemindTutorial( string str )
	{
		SystemCaller.Instance().CreateToast( str );
	}
    /// <summary>
    /// Tutorial mode just aborts the match. Otherwise the last stage's successor is looked up and
    /// its map loaded; a missing map returns with no action, an unlocked successor starts at once,
    /// and a locked one aborts and shows the unlock reminder. With no last stage, nothing happens.
    /// </summary>
    private void DoNext()
    {
        if ( EGameCtrlMode.Tutorial == Singleton<GameCtrlManager>.Instance().GetCurMode() )
        {
            Singleton<GameCtrlManager>.Instance().AbortMatch();
        }
        else
        {
            CareerChildData child = null;
            CareerChildData nextChild = null;
            LevelData levelData = null;
            if(mStroyMode)
            {
                child = CareerManager.Instance().GetLastCareerChildData();
                if ( child != null )
                {
                    nextChild = CareerManager.Instance().GetNextChildData(child);
                    if ( nextChild != null )
                    {
                        levelData = Singleton<LevelDataManager>.Instance().GetData(nextChild.mMapId);
                        if ( levelData == null )
                        	return;
                        if (CareerManager.Instance().GetCareerChildIsLock(nextChild.mCareerLevel,nextChild.mChildId) == false)
                        {
                            CareerManager.Instance().CareerChanllenge( nextChild.mMatchType, nextChild, levelData );
                        }
                        else
                        {
                            Singleton<GameCtrlManager>.Instance().AbortMatch();
                            CareerManager.Instance().RemindUnlock();
                        }
                
                    }
                    else
                    {
						// No next stage means the career level is done: a win selects the next
						// level, returns to the previous page and opens the story page from the
						// main menu, and the match is aborted either way.
						if( mIsWin )
						{       	
							// Level is clamped to 4, e.g. finishing level 3 selects 4, and
							// finishing level 4 stays at 4.
							PlayerInfoManager.Instance().SetSelectedFeet( child.mCareerLevel+1 <= 4 ? child.mCareerLevel+1 : 4 );
							Singleton<UiManager>.Instance().PopPrePage();
							Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage( typeof( UipStroy ) );
						}
						Singleton<GameCtrlManager>.Instance().AbortMatch();
                    }
                }
            }
            else
            {
                child = QuickMatchManager.Instance().GetLastCareerChildData();
                if ( child != null )
                {
                    nextChild = QuickMatchManager.Instance().GetNextChildData(child);
                    if ( nextChild != null )
                    {
                        levelData = Singleton<LevelDataManager>.Instance().GetData(nextChild.mMapId);
                        if ( levelData == null )
                        	return;
                        if (QuickMatchManager.Instance().GetCareerChildIsLock(nextChild.mCareerLevel,nextChild.mChildId) == false)
                        {
                            QuickMatchManager.Instance().QuickChanllenge( nextChild.mMatchType, nextChild,levelData );
                        }
                        else
                        {
                            Singleton<GameCtrlManager>.Instance().AbortMatch();
							QuickMatchManager.Instance().RemindUnlock();
                        }
                    }
                    else
                    {
                        Singleton<GameCtrlManager>.Instance().AbortMatch();
                    }
                }
            }
			
        }
    }
	private void DoBackToMainMenu()
	{
        // Story mode repeats DoNext's end-of-level handling when there is no next stage and only
        // aborts when one exists; with no last stage, nothing happens. Quick mode always aborts.
        CareerChildData child = null;
        CareerChildData nextChild = null;
        if(mStroyMode)
        {
            child = CareerManager.Instance().GetLastCareerChildData();
            if ( child != null )
            {
                nextChild = CareerManager.Instance().GetNextChildData(child);
                if ( nextChild != null )
                {
                    Singleton<GameCtrlManager>.Instance().AbortMatch();  
                }
                else
                {
                    if( mIsWin )
                    {       	
                        PlayerInfoManager.Instance().SetSelectedFeet( child.mCareerLevel+1 <= 4 ? child.mCareerLevel+1 : 4 );
                        Singleton<UiManager>.Instance().PopPrePage();
                        Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage( typeof( UipStroy ) );
                    }
                    Singleton<GameCtrlManager>.Instance().AbortMatch();
                }
            }
        }
        else
        {
            Singleton<GameCtrlManager>.Instance().AbortMatch();  
        }
	}
    private void ShowToast()
    {
    }
	public override void OnButtonClick( UiButton button , int type )
	{
		 // Only click type 0 is handled; since DoButtonAction returns false, the early return is
		 // not reached.
		 if ( type == 0)
		{
			if ( DoButtonAction(button) )
				return;
		}
	}
	/// <summary>
	/// These ranker notifications have empty bodies, so updates received while registered leave the
	/// page unchanged.
	/// </summary>
	public override void UpdateRanker(G2C_TopList lisr)
	{

	}
	public override void UpdateWinnerList(G2C_WinnerList lisr)
	{

	}
	/// <summary>
	/// Opens the chest page only when the ranker manager reports that a code has been obtained.
	/// </summary>
	public override void GetIMSI( string str )
	{
		if ( PlayerRankerManager.Instance().IsGetCode() == true )
		{
            ChestManager.Instance().ShowChestPage();
		}

	}
	public override void UpdateRankerText( G2C_GetRankInfo info )
	{

	}
    public override void UpdateRankScore( int result )
	{

    }
	public override void OnPurchaseDoubleReward( bool isFinished )
	{
        // Re-checks the double-reward state after a purchase and re-centers a lone button with the
        // same rule as OnShow; isFinished is not read.
        mBtnPurchase.SetVisible(!WalletManager.Instance().CanDoubleReward());
        if ((!mBtnOpenChest.IsVisible() && mBtnPurchase.IsVisible() )
            || (mBtnOpenChest.IsVisible() && !mBtnPurchase.IsVisible()))
        {
            var pageToAlign  = mBtnOpenChest.IsVisible() ? mBtnOpenChest : mBtnPurchase;
            if(pageToAlign != null)
            {
                pageToAlign.SetX((GetWidth()-pageToAlign.GetWidth())/2);
            }
        }
        
	}
    public override void OnShareSuccess()
    {
        // Hides the share reward badge that OnShow displayed.
        mReward.Hide();
    }
	public override void Main(){}
}
