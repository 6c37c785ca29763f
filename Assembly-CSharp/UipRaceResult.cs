/*
 * Shows the end-of-race screen for story, quick and tutorial races. One of the Show*Result methods
 * records the win flag, the mode and the money totals, fills in rank, time, stars and chest
 * widgets, then calls Show(). OnShow reads the mode and win flags to choose the lose tip and lay
 * out the chest and double-reward buttons, and registers with the ranker, privilege and share
 * managers; OnHide removes those registrations. When the "Show" animation ends, AnimCallBack
 * starts the star animations and sets mPlay, and Tick then counts both money labels up from zero.
 * Button clicks go through DoButtonAction to restart, go to the next race, return to the menu,
 * open chests, buy the double reward or share, using career or quick-match data according to the
 * mode flag.
 */
using UnityEngine;
using System;

[Serializable]
public class UipRaceResult : UiPage, IDoubleReward, IRanker, IShare, ITutorial
{
	//背景图
	public UiBox mBackGroundImage;
	public UiBox mItemBg;
	
	//显示用文本
	public UiBox mRankText;
	public UiBox mRaceTimeText;
	public UiBox mBestTimeText;
	public UiBox mLevelRewardText;
	public UiBox mPickRewardText;
	
	//显示用数值
	public UiNumber mRank;
	public UiTimeCount mResultTime;
	public UiTimeCount mBestTime;
	public UiNumber mLevelMoney;
	public UiNumber mPickMoney;
	public UiBox mNotFinish;

	//按钮
	public UiButton mBtnRestart;
	public UiButton mBtnNext;
	public UiButton mBtnMainMenu;
	public UiLabel mLoseTips;
	
	//线段
	public UiBox mLine;
	public UiBox mLine2;
	
	//星星
	public UiBox[] mGetStarList;
	
	//宝箱
	public UiBox mChestBox;
	public UiAnimLabel mChestLabel;
	
	public UiBox mAmazingBox;
	public UiBox mDoubleBox;
	public UiToggleBox mBtnOpenChest;
	public UiToggleBox mBtnPurchase;
	public UnityEngine.Texture2D[] mAmazingTexture;
	
	public UiBox mReward;
	public UiButton mBtnShare;
	
   	/// <summary>
   	/// True after ShowResult and false after the quick-match and tutorial variants. It decides
   	/// between CareerManager and QuickMatchManager in DoNext, DoBackToMainMenu and ShowToast, and
   	/// it also picks the lose tip in OnShow and the share type.
   	/// </summary>
   	private bool mStroyMode;
	private bool mIsWin;
	/// <summary>
	/// Number of seconds Tick takes to count the money labels up to their totals. It stays at 1.0
	/// as set in the constructor.
	/// </summary>
	private float mTotalTime;
	private float mTimePass;
	/// <summary>
	/// Set by AnimCallBack when the "Show" animation ends; until then Tick leaves the money labels
	/// untouched.
	/// </summary>
	private bool mPlay;
	/// <summary>
	/// Targets that Tick interpolates toward, stored as uint from the int arguments of the
	/// Show*Result and Set*Money methods.
	/// </summary>
	private uint mGetMoneyCount;
	private uint mPickMoneyCount;
	private uint mAdditionMoneyCount;
	private UipTutorial mTalkTutorial;
	public UipRaceResult()
	{
		mTotalTime = 1.0f;
	}
	
	public override void CreateChild()
	{
		//背景
		AddControl(mBackGroundImage);
		AddControl(mItemBg);
		AddControl(mLine);
		AddControl(mLine2);
		AddControl(mBtnRestart);
		AddControl(mBtnNext);
		AddControl(mBtnMainMenu);
		AddControl(mNotFinish);
		AddControl(mGetStarList);
		AddControl(mLoseTips);
		AddControl(mChestBox);
		AddControl(mChestLabel);
		AddControl(mAmazingBox);
		AddControl(mDoubleBox);
		AddControl(mBtnOpenChest);
		AddControl(mBtnPurchase);
		
		AddControl(mRankText);
		AddControl(mRaceTimeText);
		AddControl(mBestTimeText);
		AddControl(mLevelRewardText);
		AddControl(mPickRewardText);
		AddControl(mRank);
		AddControl(mResultTime);
		AddControl(mBestTime);
		AddControl(mLevelMoney);
		AddControl(mPickMoney);
		AddControl(mBtnShare);
		AddControl(mReward);
	}
	
	/// <summary>
	/// Tutorial notifications reach OnTutorialAction only when the player is in their first game.
	/// </summary>
	public override void Init()
	{
		if(true == PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			TutorialMaskManager.Instance().RegisterNotify(this);
		}
	}
	
	public override void OnShow()
	{
        Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show",
                UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad,
                80, 60, 30, 30, 0.2f, 0.2f);
		mBackGroundImage.SetTexture(Singleton<UiManager>.Instance().GetBlackTexture());
		
		// mIsWin and mStroyMode come from the last Show*Result call, so that call has to come
		// before the page is shown. In story mode RemindLoseTip may set the text; in other modes
		// the tip comes from HelpTipsManager.
		if (false == mIsWin)
		{
			if(true == mStroyMode)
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
		
		// The chest button is always made visible here, so the purchase button hides and the
		// double box shows exactly when WalletManager reports that the double reward is available.
		mBtnOpenChest.SetVisible(true);
		mBtnPurchase.SetVisible(!WalletManager.Instance().CanDoubleReward());
		mDoubleBox.SetVisible(WalletManager.Instance().CanDoubleReward());
		// When exactly one of the two buttons is visible, it is centred horizontally. For example,
		// a 200-wide button on an 800-wide page gets X = (800 - 200) / 2 = 300.
		// OnPurchaseDoubleReward repeats this layout.
		if((false == mBtnOpenChest.IsVisible() && true == mBtnPurchase.IsVisible()) ||
			(true == mBtnOpenChest.IsVisible() && false == mBtnPurchase.IsVisible()))
		{
			UiControl visibleButton = (false == mBtnOpenChest.IsVisible()) ? mBtnPurchase : mBtnOpenChest;
			if(null != visibleButton)
			{
				visibleButton.SetX((GetWidth() - visibleButton.GetWidth()) / 2);
			}
		}
		// These registrations are removed in OnHide, so the page receives ranker, privilege and
		// share callbacks only while it is shown.
		PlayerRankerManager.Instance().RegisterNotify(this);
		
		PrivilegeManager.Instance().RegisterNotify(this);
		Singleton<ShareManager>.Instance().RegisterNotify(this);
		// The reward marker stays visible until a share happens today; OnShareSuccess hides it.
		mReward.SetVisible(!Singleton<ShareManager>.Instance().IsShareToday());
	}
	
	public override void OnHide()
	{
		PlayerRankerManager.Instance().UnRegisterNotify(this);
		PrivilegeManager.Instance().UnRegisterNotify(this);
		Singleton<ShareManager>.Instance().UnRegisterNotify(this);
	}

	public override void ShowContinueButton()
	{
	}
	
	/// <summary>
	/// The stars and mAmazingBox animate only after the page's own "Show" animation, and setting
	/// mPlay starts the money count in Tick at the same moment.
	/// </summary>
	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if(animInfo.mAnimName == "Show")
		{
			mPlay = true;
			for(int index = 0; index < mGetStarList.Length; ++index)
			{
				mGetStarList[index].PlayScaleAnim();
				mGetStarList[index].PlayFadeAnimEx();
			}
			
			mAmazingBox.PlayScaleAnim();
			mAmazingBox.PlayFadeAnim();
		}
	}
	
	protected override void Tick(float deltaTime)
	{
		if(true == mPlay)
		{
			mTimePass += deltaTime;
			
			// Mathf.Lerp clamps t to 0..1. With mTotalTime 1.0 and a total of 200, the label shows
			// 100 after 0.5 s and stays at 200 from 1 s on. The int cast truncates, so 66.6 shows
			// as 66.
			int curMoney = (int)Mathf.Lerp(0, mGetMoneyCount, mTimePass / mTotalTime);
			mLevelMoney.SetCurValue(curMoney);
			
			curMoney = (int)Mathf.Lerp(0, mPickMoneyCount, mTimePass / mTotalTime);
			mPickMoney.SetCurValue(curMoney);
		}
	}
	
	/// <summary>
	/// A tutorial result is always a win with three stars and the first mAmazingTexture entry; only
	/// the pick money total is passed in.
	/// </summary>
	public override void ShowTutorialResult(float time, int rank, int getMoney, float bestTime)
	{
		mIsWin = true;
		mPickMoneyCount = (uint)getMoney;
		// Every win, in each of the three result methods, adds one chest through ChestAddition(1);
		// a loss adds none.
		PlayerInfoManager.Instance().ChestAddition(1);
		mChestBox.Show();
		mChestLabel.Show();
		mStroyMode = false;
		mNotFinish.Hide();
		mRank.Show();
		
		int starCount = 3;
        
        //star lighten
		mAmazingBox.SetTexture(mAmazingTexture[0]);
		
		for(int index = 1; index <= 3; ++index)
		{
			if(index <= starCount)
			{
				mGetStarList[index - 1].Show();
			}
			else
			{
				mGetStarList[index - 1].Hide();
			}
		}
		
		mRank.SetCurValue(rank);
		mBestTime.SetTime(bestTime);
		mResultTime.Show();
		mResultTime.SetTime(time);
		mLevelMoney.SetCurValue(0);
		Show();
	}
	
	public override void ShowQuickResult(bool isWin,bool newRecord,float time,int rank,int starCount,int getMoney,int pickMoney,float bestTime)
	{
		mStroyMode = false;
		mIsWin = isWin;
		mGetMoneyCount = (uint)getMoney;
		mPickMoneyCount = (uint)pickMoney;
		
		if(isWin)
		{
			PlayerInfoManager.Instance().ChestAddition(1);
			mChestBox.Show();
			mChestLabel.Show();
			mNotFinish.Hide();
			mRank.Show();
		}
		else
		{
			mChestBox.Hide();
			mChestLabel.Hide();
			mNotFinish.Show();
			mRank.Hide();
		}
		
		mRank.SetCurValue(rank);
		// Texture index: a loss uses slot 3 and a win uses rank - 1, so first place uses slot 0
		// and third place uses slot 2.
		int index = !isWin?3:(rank - 1);
		mAmazingBox.SetTexture(mAmazingTexture[index]);

		// Stars 1..3 are shown while their number is at most starCount; with starCount 2 the first
		// two show and the third hides.
		for(int index1 = 1; index1 <= 3; ++index1)
		{
			if(index1 <= starCount)
			{
				mGetStarList[index1 - 1].Show();
			}
			else
			{
				mGetStarList[index1 - 1].Hide();
			}
		}
		
		//quick 
		CareerChildData quickChild = QuickMatchManager.Instance().GetLastCareerChildData();
		// A quick-match first-place win gets the toast, except when the last child's id is 9.
		if(null!=quickChild && 1==rank && this.mIsWin && 9 != quickChild.mChildId)
		{
			ShowToast();
		}
		
		mRank.SetCurValue(rank);
		mBestTime.SetTime(bestTime);
		mLevelMoney.SetCurValue(0);
		mPickMoney.SetCurValue(0);
		mResultTime.Show();
		mResultTime.SetTime(time);
		Show();
		// The car bag check receives the quick-match child read above, even when that child is
		// null.
		QuickMatchManager.Instance().CheckCarBag(quickChild, mIsWin);
	}

	/// <summary>
	/// Derives the stars from the rank: a win in place 1, 2 or 3 earns 3, 2 or 1 stars, while a
	/// loss or any place above 3 earns 0.
	/// </summary>
	public override void ShowQuickResult(bool isWin,bool newRecord,float time,int rank,int getMoney,int pickMoney,float bestTime)
	{
		int starCount = 0;
		if(rank <= 3)//not start for no place
		{
			starCount = isWin? (3 - rank + 1) :0;
		}
		ShowQuickResult(isWin, newRecord, time, rank, starCount, getMoney, pickMoney, bestTime);
	}
	
	public override void ShowResult(bool isWin, bool newRecord,float time,int rank,int starCount,int getMoney,int pickMoney,float bestTime)
	{
		// Story-mode result. It sets up the same widgets as ShowQuickResult, plus career
		// bookkeeping for losses and test-drive handling.
		mStroyMode = true;
		mIsWin = isWin;
		mGetMoneyCount = (uint)getMoney;
		mPickMoneyCount = (uint)pickMoney;
		
		if(isWin)
		{
			PlayerInfoManager.Instance().ChestAddition(1);
			mChestBox.Show();
			mChestLabel.Show();
			mNotFinish.Hide();
			mRank.Show();
		}
		else
		{
			mChestBox.Hide();
			mChestLabel.Hide();
			mNotFinish.Show();
			mRank.Hide();
		}
		
		mRank.SetCurValue(rank);
		int index = !isWin?3:(rank - 1);
		mAmazingBox.SetTexture(mAmazingTexture[index]);

		for(int index1 = 1; index1 <= 3; ++index1)
		{
			if(index1 <= starCount)
			{
				mGetStarList[index1 - 1].Show();
			}
			else
			{
				mGetStarList[index1 - 1].Hide();
			}
		}
		
		//biaoji failed once
		CareerChildData careerChild = CareerManager.Instance().GetLastCareerChildData();
		// A loss in career level 1 is recorded against that child through UpdateLoseFirstGame.
		if(null != careerChild && 1 == careerChild.mCareerLevel && false == isWin)
		{
			CareerManager.Instance().UpdateLoseFirstGame(careerChild.mChildId);
		}
		
		// A first-place win shows the toast, except when the child has career level 4 and match
		// type 4.
		if(1 == rank && true == this.mIsWin)
		{
			if(4 == careerChild.mCareerLevel && 4 == careerChild.mMatchType)
			{
			}
			else
			{
			ShowToast();
		}
		}
		
		mRank.SetCurValue(rank);
		mBestTime.SetTime(bestTime);
		mLevelMoney.SetCurValue(0);
		mPickMoney.SetCurValue(0);
		mResultTime.Show();
		mResultTime.SetTime(time);
		Show();
		CareerManager.Instance().CheckCarBag(careerChild, mIsWin);
		// Test-drive detection starts only on a loss, while ResetTestDrive runs after every story
		// result.
		if(false == isWin)
		{
			//test drive detect
			TestDriveManager.Instance().BeginDetect(careerChild);
		}
		
		//reset test drive
		TestDriveManager.Instance().ResetTestDrive();
	}

	/// <summary>
	/// Uses the same rank-to-star rule as the quick-match overload, then goes through the
	/// story-mode ShowResult.
	/// </summary>
	public override void ShowResult(bool isWin, bool newRecord,float time,int rank,int getMoney,int pickMoney,float bestTime)
	{
		int starCount = 0;
		if(rank <= 3)//not start for no place
		{
			starCount = isWin? (3 - rank + 1) :0;
		}
		
		ShowResult(isWin,newRecord,time,rank, starCount,getMoney,pickMoney,bestTime);
	}
	
	/// <summary>
	/// Hides only the result time and shows the page; the win state, stars and money keep the
	/// values from the previous call.
	/// </summary>
	public override void ShowResult(bool isWin)
	{
		mResultTime.Hide();
		Show();
	}
	
	/// <summary>
	/// Changes only the target Tick counts toward; while mPlay is set, the label catches up on
	/// later ticks.
	/// </summary>
	public override void SetGetMoney(int getMoney)
	{
		mGetMoneyCount = (uint)getMoney;
	}
	
	public override void SetPickMoney(int pickMoney)
	{
		mPickMoneyCount = (uint)pickMoney;
	}
	
	/// <summary>
	/// Sets the special lose message only for a story loss on career level 1, child 2; in every
	/// other case mLoseTips keeps its current text.
	/// </summary>
	private void RemindLoseTip()
	{
		if(true == mStroyMode && false == mIsWin)
		{
			CareerChildData careerChild = CareerManager.Instance().GetLastCareerChildData();
			if(null != careerChild && 1 == careerChild.mCareerLevel && 2 == careerChild.mChildId)
			{
				mLoseTips.SetText(GameMessageManager.Instance().GetString(1108));
			}
		}
	}
	
	/// <summary>
	/// Always returns false, and OnButtonClick ignores the result.
	/// </summary>
	private bool DoButtonAction(UiControl button)
	{
		if(button == mBtnRestart)
		{
			DoRestart();
		}
		else if(button == mBtnNext)
		{
			DoNext();
		}
		else if(button == mBtnMainMenu)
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
		// The share type depends only on the mode: story results pass 1000, and quick-match and
		// tutorial results pass 1002.
		int shareType = mStroyMode ? 1000 : 1002;
		Singleton<ShareManager>.Instance().ShareToWX(shareType);
	}
	
	private void DoOpenChest()
	{
		ChestManager.Instance().ShowChestPage();
	}
	
	private void DoPurchase()
	{
		WalletManager.Instance().OrderDoubleReward();
	}
	
	/// <summary>
	/// During the tutorial, restart is refused with a toast and the match is not restarted.
	/// </summary>
	private void DoRestart()
	{
		if(EGameCtrlMode.Tutorial == Singleton<GameCtrlManager>.Instance().GetCurMode())
		{
			RemindTutorial(GameMessageManager.Instance().GetString(1109));
		}
		else
		{
			Singleton<GameCtrlManager>.Instance().RestartMatch();
		}
	}

	private void RemindTutorial(string str)
	{
		SystemCaller.Instance().CreateToast(str);
		return;
	}
	
	/// <summary>
	/// In tutorial mode, Next only aborts the match. In other modes it looks up the child after the
	/// last one played. If that child's map data is missing, nothing happens. If the child is
	/// unlocked, its challenge goes to RaceReadyManager before AbortMatch; if it is locked, the
	/// unlock-all purchase starts instead.
	/// </summary>
	private void DoNext()
	{
		if(EGameCtrlMode.Tutorial == Singleton<GameCtrlManager>.Instance().GetCurMode())
		{
			Singleton<GameCtrlManager>.Instance().AbortMatch();
		}
		else
		{
			CareerChildData lastChild = null;
			CareerChildData nextChild = null;
			LevelData nextMap = null;
			ChanllengeData nextChallengeData = null;

			if(mStroyMode)
			{
				lastChild = CareerManager.Instance().GetLastCareerChildData();
				if(null != lastChild)
				{
					nextChild = CareerManager.Instance().GetNextChildData(lastChild);
					if(null != nextChild)
					{
						nextMap = Singleton<LevelDataManager>.Instance().GetData(nextChild.mMapId);
						if(null == nextMap)
						{
							return;
						}
						
						if(false == CareerManager.Instance().GetCareerChildIsLock(nextChild.mCareerLevel, nextChild.mChildId))
						{
							nextChallengeData = CareerManager.Instance().CareerChanllengeForPage(nextChild.mMatchType, nextChild, nextMap);
							Singleton<RaceReadyManager>.Instance().SetChanllengeData(nextChallengeData);
							Singleton<GameCtrlManager>.Instance().AbortMatch();
						}
						else
						{
							CareerManager.Instance().PurchaseUnlockAllMap(10004);
						}
					}
					else
					{
						//show the next chapter
						if(true == mIsWin)
						{
							PlayerInfoManager.Instance().SetSelectedFeet(((lastChild.mCareerLevel + 1) <= 4) ? (lastChild.mCareerLevel + 1) : 4);
							Singleton<UiManager>.Instance().PopPrePage();
							Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipStroy));
						}
						
						// A story loss also aborts the match, but leaves the selected chapter
						// unchanged.
						Singleton<GameCtrlManager>.Instance().AbortMatch();
					}
				}
			}
			else
			{
				lastChild = QuickMatchManager.Instance().GetLastCareerChildData();
				if(null != lastChild)
				{
					nextChild = QuickMatchManager.Instance().GetNextChildData(lastChild);
					if(null != nextChild)
					{
						nextMap = Singleton<LevelDataManager>.Instance().GetData(nextChild.mMapId);
						if(null == nextMap)
						{
							return;
						}
						
						if(false == QuickMatchManager.Instance().GetCareerChildIsLock(nextChild.mCareerLevel, nextChild.mChildId))
						{
							nextChallengeData = QuickMatchManager.Instance().QuickChanllengeForPage(nextChild.mMatchType, nextChild, nextMap);
							Singleton<RaceReadyManager>.Instance().SetChanllengeData(nextChallengeData);
							Singleton<GameCtrlManager>.Instance().AbortMatch();
						}
						else
						{
							CareerManager.Instance().PurchaseUnlockAllMap(10004);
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
	
	/// <summary>
	/// Follows DoNext's story-mode chapter step but never starts another race; quick-match and
	/// tutorial results just abort.
	/// </summary>
	private void DoBackToMainMenu()
	{
        CareerChildData lastChild = null;
		CareerChildData nextChild = null;
		if(mStroyMode)
		{
			lastChild = CareerManager.Instance().GetLastCareerChildData();
			if(null != lastChild)
			{
				nextChild = CareerManager.Instance().GetNextChildData(lastChild);
				if(null != nextChild)
				{
					Singleton<GameCtrlManager>.Instance().AbortMatch();
				}
				else
				{
					//show the next chapter
					if(true == mIsWin)
					{
						PlayerInfoManager.Instance().SetSelectedFeet(((lastChild.mCareerLevel + 1) <= 4) ? (lastChild.mCareerLevel + 1) : 4);
						Singleton<UiManager>.Instance().PopPrePage();
						Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipStroy));
					}
					
					Singleton<GameCtrlManager>.Instance().AbortMatch();
				}
           	}
		}
		else
		{
			Singleton<GameCtrlManager>.Instance().AbortMatch();
		}
		
		// Ends the tutorial step that OnTutorialAction set up at TSS_WIN_CLICK_MENU: it clears the
		// MainMenu highlight, hides the mask and moves the tutorial to TSS_NON.
		if((int)TutorialMaskManager.ETutorialShowState.TSS_WIN_CLICK_MENU == TutorialMaskManager.Instance().GetCurrStep())
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
			TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
			
			TutorialMaskManager.Instance().GoOnTutorial((int)TutorialMaskManager.ETutorialShowState.TSS_NON);
		}
	}
	
	/// <summary>
	/// Builds the toast from up to two messages. The first is added when the next child exists and
	/// is still locked; in story mode a second, newline-prefixed one is added when a test drive is
	/// available. The toast is created even when the string stays empty.
	/// </summary>
	private void ShowToast()
	{
        string str = string.Empty;
        CareerChildData lastChild = null;
		CareerChildData nextChild = null;
		if(mStroyMode)
		{
			lastChild = CareerManager.Instance().GetLastCareerChildData();
			if(null != lastChild)
			{
				nextChild = CareerManager.Instance().GetNextChildData(lastChild);
				if(null != nextChild && true == CareerManager.Instance().GetCareerChildIsLock(nextChild.mCareerLevel,nextChild.mChildId))
				{
					str+=GameMessageManager.Instance().GetString(1110);
				}
			}
			
			if(TestDriveManager.Instance().GetCurrentCanTestDrive())
			{
				str+=("\n" + GameMessageManager.Instance().GetString(1126));
			}
		}
		else
		{
			lastChild = QuickMatchManager.Instance().GetLastCareerChildData();
			if(null != lastChild)
			{
				nextChild = QuickMatchManager.Instance().GetNextChildData(lastChild);
				if( null != nextChild && true == QuickMatchManager.Instance().GetCareerChildIsLock(nextChild.mCareerLevel, nextChild.mChildId))
				{
					str+=GameMessageManager.Instance().GetString(1110);
				}
			}
		}
		
		SystemCaller.Instance().CreateToast(str,2,1000);
	}
	
	public override void OnButtonClick(UiButton button, int type)
	{
		// Only clicks of type 0 are acted on.
		if(0 == type)
		{
			DoButtonAction(button);
		}
	}
	
	public override void UpdateRanker(G2C_TopList lisr)
	{
	}
	public override void UpdateWinnerList(G2C_WinnerList lisr)
	{
	}
	
	/// <summary>
	/// Opens the chest page only when PlayerRankerManager reports that it has the code.
	/// </summary>
	public override void GetIMSI(string str)
	{
		if(true == PlayerRankerManager.Instance().IsGetCode())
		{
			ChestManager.Instance().ShowChestPage();
		}
	}
	
	public override void UpdateRankerText(G2C_GetRankInfo info)
	{
	}
	public override void UpdateRankScore(int result)
	{
	}
	
	 /// <summary>
	 /// Two-step tutorial. At TSS_WIN it opens the talk page with a message and names
	 /// TSS_WIN_CLICK_MENU as the next step. That step then highlights the MainMenu control with an
	 /// arrow and shows the mask, which DoBackToMainMenu clears.
	 /// </summary>
	 public override void OnTutorialAction(int step)
    {
        if (true == PlayerInfoManager.Instance().GetIsFirstInGame())
        {
            if ((int)TutorialMaskManager.ETutorialShowState.TSS_WIN == step)
            {
                mTalkTutorial = (UipTutorial)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial));
                string text = GameMessageManager.Instance().GetString(1196);
                mTalkTutorial.SetupPage(text, (int)TutorialMaskManager.ETutorialShowState.TSS_WIN_CLICK_MENU);
            }
            else if ((int)TutorialMaskManager.ETutorialShowState.TSS_WIN_CLICK_MENU == step)
            {
                TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("MainMenu"));
                TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("MainMenu"));
                TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
                TutorialMaskManager.Instance().GetUipTutorialMask().Show();
            }
        }
    }
	
	/// <summary>
	/// After a purchase result only the purchase button is recomputed; isFinished is not read, and
	/// the chest button and double box keep their state.
	/// </summary>
	public override void OnPurchaseDoubleReward(bool isFinished)
	{
		mBtnPurchase.SetVisible(!WalletManager.Instance().CanDoubleReward());
		if((false == mBtnOpenChest.IsVisible() && true == mBtnPurchase.IsVisible()) ||
			(true == mBtnOpenChest.IsVisible() && false == mBtnPurchase.IsVisible()))
		{
			UiControl visibleButton = (false == mBtnOpenChest.IsVisible()) ? mBtnPurchase : mBtnOpenChest;
			if(null != visibleButton)
			{
				visibleButton.SetX((GetWidth() - visibleButton.GetWidth()) / 2);
			}
		}
	}
	
	public override void OnShareSuccess()
	{
		mReward.Hide();
	}
	
	public override void Main()
	{
	}
}
