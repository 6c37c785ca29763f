/*
 * Match result page. ShowRankResult stores the scores and coins, fills the number widgets, sets
 * the stars and banner, and then shows the page. OnShow starts the fade and scale-in animations,
 * lays out the chest and double-reward buttons, and registers the page with the ranker, privilege
 * and share managers. OnHide unregisters it from all three. Clicks go to restart, main menu,
 * upload, chest, purchase or share. Restart and main menu ask for confirmation first when the
 * current score is above the ranker's stored best. Manager callbacks refresh the best score, the
 * purchase button layout and the share reward marker.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UipRankResult : UiPage, IDoubleReward, IRanker, IShare  {
	//Public:
	public UiBox 				mBackGroundImage;
	public UiBox 				mStarBg;
	
	public UiBox 				mGoldGetText;
	public UiBox 				mCurScoreText;
	public UiBox 				mBestScoreText;
	
	public UiNumber 			mGetMoney;
	public UiNumber 			mCurScoreNum;
	public UiNumber 			mBestScoreNum;
	public UiNumber 			mPrivilageAdd;
	
	public UiBox 				mNotFinish;
	
	public UiButton 			mBtnRestart;
	public UiButton 			mBtnMainMenu;
	public UiButton 			mUploadScore;
	public UiButton 			mBtnOpenChest;
	public UiButton 			mBtnPurchase;
	public UiBox 				mDoubleBox;
	public UiBox 				mAmazingBox;
	
	public UiBox				mReward;
	public UiButton				mBtnShare;
	
	public UiBox[] 				mGetStarList;
	public Texture2D[]			mAmazingTexture;
	//Private:
	private bool				mIsWin = false;
	/// <summary>
	/// These hold int casts of the uint values passed to ShowRankResult. DoRestart, DoMenuWarning
	/// and DoUpload read mCurScore, and UpdateRankScore can overwrite mBestScore.
	/// </summary>
	private int					mBestScore = 0;
	private int					mCurScore = 0;
	private int					mGetMoneyCount = 0;
	//Private:
	
	public override void CreateChild()
	{
		AddControl( mBackGroundImage );
		AddControl( mStarBg );
		
		AddControl( mGoldGetText );
		AddControl( mCurScoreText );
		AddControl( mBestScoreText );
		
		AddControl( mGetMoney );
		AddControl( mCurScoreNum );
		AddControl( mBestScoreNum );
		AddControl( mPrivilageAdd );
		
		AddControl( mNotFinish );
		
		AddControl( mBtnRestart );
		AddControl( mBtnMainMenu );
		AddControl( mUploadScore );
		AddControl( mBtnOpenChest );
		AddControl( mBtnPurchase );
		
		AddControl( mDoubleBox );
		AddControl( mAmazingBox );
		AddControl( mGetStarList );
		AddControl( mBtnShare );
		AddControl( mReward );
	}
	
	public override void OnShow()
	{ 
		Singleton< UiPageAnimationManager >.Instance().AnimPageFadeIn( this, "Show", UiPageAnimationManager.EaseType.linear );
		// Both animations are named "Show", which is the name AnimCallBack waits for before it
		// animates the stars and banner.
		UiPageAnimationManager.AnimInfo ani = Singleton< UiPageAnimationManager >.Instance().AnimScalePopup( this, "Show", UiPageAnimationManager.EaseType.easeInQuad,
					UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f );
		
		mBackGroundImage.SetTexture( Singleton<UiManager>.Instance().GetBlackTexture() );
		
		// The chest button is always made visible here. The purchase button shows only while
		// CanDoubleReward is false, and mDoubleBox shows the opposite way.
		mBtnOpenChest.SetVisible( true );
		mBtnPurchase.SetVisible( !WalletManager.Instance().CanDoubleReward() );
		mDoubleBox.SetVisible( WalletManager.Instance().CanDoubleReward() );
		// This is true when exactly one of the two buttons is visible. Since the chest button was
		// just made visible, that means the purchase button is hidden.
		if( ( mBtnOpenChest.IsVisible() && !mBtnPurchase.IsVisible() ) || ( !mBtnOpenChest.IsVisible() && mBtnPurchase.IsVisible() ) )
		{
			UiControl visibleBtn = mBtnOpenChest.IsVisible() ? mBtnOpenChest : mBtnPurchase;
			if( visibleBtn != null )
			{
				// Centres the single visible button. For example, a page width of 480 and a button
				// width of 160 give x = (480 - 160) / 2 = 160.
				visibleBtn.SetX( ( GetWidth() - visibleBtn.GetWidth() ) / 2 );
			}
		}
		
		// Registration here is paired with the three UnRegisterNotify calls in OnHide.
		PlayerRankerManager.Instance().RegisterNotify( this );
		PrivilegeManager.Instance().RegisterNotify( this );
		Singleton<ShareManager>.Instance().RegisterNotify(this);
		
		// The share reward marker shows only when no share has been made today. OnShareSuccess
		// hides it.
		mReward.SetVisible(!Singleton<ShareManager>.Instance().IsShareToday());
	}
	
	public override void OnHide()
	{
		PlayerRankerManager.Instance().UnRegisterNotify( this );
		PrivilegeManager.Instance().UnRegisterNotify( this );
		Singleton<ShareManager>.Instance().UnRegisterNotify(this);
	}
	
	public override void ShowRankResult( uint bestScore, uint curScore, uint getMoney , float time , uint rank )
	{
		mIsWin = true;
		mGetMoneyCount = (int)getMoney;
		mCurScore = (int)curScore;
		mBestScore = (int)bestScore;
		
		mNotFinish.Hide();
		// starNum always ends up as 3, so the loop shows stars 1 to 3 (indices 0 to 2) and hides
		// none. mGetStarList needs at least three entries, and mAmazingTexture needs at least one.
		int starNum = 0;
		starNum = 3;
		
		mAmazingBox.SetTexture(mAmazingTexture[0]);//标题横幅
		
		for(int i = 1; i <= 3; ++i)//显示星星
		{
			if(i <= starNum)
			{
				mGetStarList[i - 1].Show();
			}
			else
			{
				mGetStarList[i - 1].Hide();
			}
		}
		
		mCurScoreNum.SetCurValue( (int)curScore );
		mBestScoreNum.SetCurValue( (int)bestScore );
		mGetMoney.SetCurValue( (int)getMoney );
		mPrivilageAdd.SetCurValue( 0 );
		// The page is shown only after every widget is filled, so OnShow's animations and
		// registrations see the final values. CheckRankSum runs last.
		Show();
		
		PlayerRankerManager.Instance().CheckRankSum();
	}
	
	public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo )
	{
		if( animInfo.mAnimName == "Show" )
		{
			// The whole star list animates, not just the starNum stars, and then the banner plays
			// its scale and fade.
			for(int i = 0; i < mGetStarList.Length; ++i)
			{
				mGetStarList[i].PlayScaleAnim();
				mGetStarList[i].PlayFadeAnimEx();
			}
			mAmazingBox.PlayScaleAnim();
			mAmazingBox.PlayFadeAnim();
		}
	}
	
	private void DoButtonAction( UiButton button )
	{		
		// Buttons are compared in order and the first match runs. A button that matches none of
		// them does nothing.
		if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( mBtnRestart, button ) )
		{
			DoRestart();
		}
		else if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( mBtnMainMenu, button ) )
		{
			DoMenuWarning();
		}
		else if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( mUploadScore, button ) )
		{
			DoUpload();
		}
		else if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( button, mBtnOpenChest ) )
		{
			ChestManager.Instance().ShowChestPage();
		}
		else if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( button, mBtnPurchase ) )
		{
			WalletManager.Instance().OrderDoubleReward();
		}
		else if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( button, mBtnShare ) )
		{
			DoShare();
		}
	}
	
	private void DoShare()
	{
		Singleton<ShareManager>.Instance().ShareToWX(ShareManager.ShareMessageType.GameComplete);
	}
	
	private void DoRestart()
	{
		// A score of zero or less, or one not above the ranker's best, restarts at once. For
		// example, 500 against a best of 800 restarts immediately. 900 against 800 opens a warning
		// dialog whose OK runs RestartGame.
		if( mCurScore <= 0 || mCurScore <= (int)PlayerRankerManager.Instance().GetBestScore() )
		{
			RestartGame( this );
		}
		else
		{
			CallSysDialog sysInfo = new CallSysDialog();
			sysInfo.mTitle = GameMessageManager.Instance().GetString( TextForMatID.DIALOG_NOTICE_WARNING );
			sysInfo.mText = GameMessageManager.Instance().GetString( TextForMatID.DIALOG_NOTICE_RESTART );
			sysInfo.mOKText = GameMessageManager.Instance().GetString( TextForMatID.DIALOG_BUTTON_RESTART );
			sysInfo.mCancelText = GameMessageManager.Instance().GetString( TextForMatID.DIALOG_BUTTON_WAIT );
			sysInfo.mOKCallBack = RestartGame;
			SystemCaller.Instance().CreateSysDialog( sysInfo );
		}
	}
	
	private void DoUpload()
	{
		// Only a score of exactly zero gets the toast. Any other value, including a negative one,
		// goes on to the confirmation dialog.
		if( mCurScore == 0 )
		{
			SystemCaller.Instance().CreateToast( GameMessageManager.Instance().GetString( TextForMatID.DIALOG_NOTICE_USCORE ) );
		}
		else
		{
			UploadWarning();
		}
	}
	
	private void DoMenuWarning()
	{
		// Uses the same threshold as DoRestart. Here OK goes through BackToMenu, which calls
		// DoBackToMainMenu.
		if( mCurScore <= 0 || mCurScore <= (int)PlayerRankerManager.Instance().GetBestScore() )
		{
			DoBackToMainMenu();
		}
		else
		{
			CallSysDialog sysInfo = new CallSysDialog();
			sysInfo.mTitle = GameMessageManager.Instance().GetString( TextForMatID.DIALOG_NOTICE_WARNING );
			sysInfo.mText = GameMessageManager.Instance().GetString( TextForMatID.DIALOG_NOTICE_QUIT );
			sysInfo.mOKText = GameMessageManager.Instance().GetString( TextForMatID.DIALOG_BUTTON_QUIT );
			sysInfo.mCancelText = GameMessageManager.Instance().GetString( TextForMatID.DIALOG_BUTTON_WAIT );
			sysInfo.mOKCallBack = BackToMenu;
			SystemCaller.Instance().CreateSysDialog( sysInfo );
		}
	}
	
	private void UploadWarning()
	{
		CallSysDialog sysInfo = new CallSysDialog();
		sysInfo.mTitle = GameMessageManager.Instance().GetString( TextForMatID.DIALOG_NOTICE_WARNING );
		// The message text is composed from the upload notice with the current score and the
		// ranker's best score as arguments.
		sysInfo.mText = StringEx.ComposeString( GameMessageManager.Instance().GetString( TextForMatID.DIALOG_NOTICE_UPLOAD ) , mCurScore , (int)PlayerRankerManager.Instance().GetBestScore() );
		sysInfo.mOKText = GameMessageManager.Instance().GetString( TextForMatID.DIALOG_BUTTON_OK );
		sysInfo.mCancelText = GameMessageManager.Instance().GetString( TextForMatID.DIALOG_BUTTON_CANCEL );
		sysInfo.mOKCallBack = UploadScore;
		SystemCaller.Instance().CreateSysDialog( sysInfo );
	}
	
	/// <summary>
	/// The dialog callbacks take an object they ignore. This one returns true, as BackToMenu does,
	/// while RestartGame returns false.
	/// </summary>
	private bool UploadScore( System.Object obj )
	{
		PlayerRankerManager.Instance().UploadScore();
		return true;
	}
	
	private bool BackToMenu( System.Object obj )
	{
		DoBackToMainMenu();
		
		return true;
	}
	
	private void DoBackToMainMenu()
	{
		// The match is aborted first. If the tutorial is at step 9, the mask's guest control is
		// cleared, the mask is hidden, the tutorial moves to step 10, and the first-in-game flag
		// is set twice in this order.
		Singleton< GameCtrlManager >.Instance().AbortMatch();
		
		if( (int)TutorialMaskManager.Instance().GetCurrStep() == (int)TutorialMaskManager.TutorialStep.STEP_9)
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
			TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
			TutorialMaskManager.Instance().GoOnTutorial( TutorialMaskManager.TutorialStep.STEP_10 );
			PlayerInfoManager.Instance().SetIsFirstInGame( false, true );
			PlayerInfoManager.Instance().SetIsFirstInGame( true, false );
		}
	}
	
	/// <summary>
	/// DoRestart also calls this directly with this page as the argument, which is ignored.
	/// </summary>
	private bool RestartGame(System.Object obj)
	{
		Singleton< GameCtrlManager >.Instance().RestartMatch();
		return false;
	}
	
	public override void OnButtonClick( UiButton button, int type )
	{
		if( type == UiButton.ON_UI_BUTTON )
		{
			DoButtonAction( button );
		}
	}
	
	public override void UpdateRanker(G2C_TopList lisr)
	{
		
	}
	
	public override void UpdateWinnerList(G2C_WinnerList lisr)
	{
	
	}
	
	public override void GetIMSI(String str)
	{
		// The chest page opens from this callback only when the ranker reports IsGetCode.
		if( PlayerRankerManager.Instance().IsGetCode() )
		{
			ChestManager.Instance().ShowChestPage();
		}
	}
	
	public override void UpdateRankerText(G2C_GetRankInfo info)
	{
		
	}
	
	public override void UpdateRankScore(int result)
	{
		uint bestScore = PlayerRankerManager.Instance().GetBestScore();
		// Only RET_UPLOAD_BETTER_SCORE_EXIST changes anything: the stored and displayed best score
		// both take the ranker's value. Every other result leaves them unchanged.
		if(result == (int)RankListResult.RET_UPLOAD_BETTER_SCORE_EXIST)
		{
			mBestScore = (int)bestScore;
			mBestScoreNum.SetCurValue( (int)bestScore );
		}
	}
	
	//IDoubleReward
	public override void OnPurchaseDoubleReward( bool isFinished )
	{
		// Re-reads CanDoubleReward for the purchase button and repeats OnShow's rule of centring
		// the single visible button.
		mBtnPurchase.SetVisible( !WalletManager.Instance().CanDoubleReward() );
		if( ( mBtnOpenChest.IsVisible() && !mBtnPurchase.IsVisible() ) || ( !mBtnOpenChest.IsVisible() && mBtnPurchase.IsVisible() ) )
		{
			UiControl visibleBtn = mBtnOpenChest.IsVisible() ? mBtnOpenChest : mBtnPurchase;
			if( visibleBtn != null )
			{
				visibleBtn.SetX( ( GetWidth() - visibleBtn.GetWidth() ) / 2 );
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

} // Class:UipRankResult
