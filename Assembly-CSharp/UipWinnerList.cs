/*
 * Modal dialog that lists prize winners. OnShow plays fade and scale animations, registers for
 * ranker callbacks, requests a fresh list and draws the list the ranker already holds.
 * UpdateWinnerList redraws the list when the ranker reports. The OK button starts a fade-out named
 * "Hide"; when it ends, the modal closes and alpha is reset to 1. OnHide unregisters the dialog.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UipWinnerList : UiDialog, IRanker  {
	//Public:
	public UiBox mBackground;
	public UiBox mWinnerListBg;
	public UiLabel mWinnerListTitle;
	public UiLabel mMsgLabel;
	public UiLabel mNicknameLabel;
	public UiLabel mMobileLabel;
	public UiLabel mAwardLabel;
	public UiScrollList mWinnerList;
	public UiRank mRankElem;
	public UiBoxButton mOKBtn;
	//Public:
	
	//Private:
	//Private:
	
	public override void CreateChild()
	{
		AddControl( mBackground );
		AddControl( mWinnerListBg );
		AddControl( mWinnerListTitle );
		AddControl( mMsgLabel );
		AddControl( mNicknameLabel );
		AddControl( mMobileLabel );
		AddControl( mAwardLabel );
		AddControl( mWinnerList );
		AddControl( mOKBtn );
	}
	
	public override void Init()
	{
	}
	
	public override void OnShow()
	{
		UiPageAnimationManager.AnimInfo ani = null;
		ani = Singleton< UiPageAnimationManager >.Instance().AnimPageFadeIn( this, "Show", UiPageAnimationManager.EaseType.linear );
		ani.mDependsTime = false;
		ani = Singleton< UiPageAnimationManager >.Instance().AnimScalePopup( this, "Show", UiPageAnimationManager.EaseType.easeInQuad,
				UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f );
		ani.mDependsTime = false;
		PlayerRankerManager.Instance().RegisterNotify( this );
		// The first FlushWinnerList draws whatever list the ranker held before this request. A
		// later UpdateWinnerList call redraws it.
		PlayerRankerManager.Instance().RequestWinnerList();
		FlushWinnerList();
	}
	
	public override void OnHide()
	{
		PlayerRankerManager.Instance().UnRegisterNotify( this );
	}
	
	public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo )
	{
		if( animInfo.mAnimName == "Hide" )
		{
			// The dialog closes only here, after the "Hide" fade, and alpha is reset to 1.
			CloseModal();
			SetAlpha( 1f );
		}
	}
	
	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo ani = null;
		ani = Singleton< UiPageAnimationManager >.Instance().AnimPageFadeOut( this, "Hide", UiPageAnimationManager.EaseType.linear );
		ani.mDependsTime = false;
		ani = Singleton< UiPageAnimationManager >.Instance().AnimScalePopup( this, "Hide", UiPageAnimationManager.EaseType.easeInQuad,
				UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f );
		ani.mDependsTime = false;
	}
	
	private bool DoButtonAction( UiControl button )
	{
		if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( mOKBtn, button ) )
		{
			BeginHide();
		}
		// Returns false in every case, and OnButtonClick discards the result.
		return false;
	}
	
	private void InitializeList(G2C_GetRankInfo info)
	{
	}
	
	private void FlushWinnerList()
	{
		// Rows are cleared before the null checks, so a missing list or missing entries leave the
		// list empty. If the whole list is null, the message label keeps its previous text.
		mWinnerList.DelAllControl();
		G2C_WinnerList lisr = PlayerRankerManager.Instance().GetWinnerList();
		if( lisr == null )
		{
			return;
		}
		
		mMsgLabel.SetText( lisr.GetWinnerMsg() );
		WinnerInfo[] infoList = lisr.GetWinnerList();
		if( infoList == null )
		{
			return;
		}
		
		foreach( WinnerInfo info in infoList )
    	{
			// An entry is skipped only when its name is empty and its ranking is zero or less. A
			// named entry with rank 0, or a ranked entry with no name, still gets a row.
			if( string.IsNullOrEmpty( info.GetWinnerName() ) && (int)info.GetRanking() <= 0 )
			{
				continue;
			}
			
			// Each row is a new UiRank built from the mRankElem template, which CreateChild never
			// adds itself. The row is placed at (0, 0) and filled with rank, name, mobile and
			// award.
			UiRank rankElem = new UiRank( mRankElem );
			rankElem.SetPos( 0 , 0 );
			rankElem.SetRank( (int)info.GetRanking() );
			rankElem.SetName( info.GetWinnerName() );
			rankElem.SetMobile( info.GetWinnerMobile() );
			rankElem.SetReward( info.GetWinnerAward() );
    		mWinnerList.AddControl( rankElem );
    	}
    	
		// Runs once after every row has been added.
		mWinnerList.AutoCaclContainRect();
	}
	
	//IRanker
	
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
		// Ignores the list passed in and re-reads the ranker's list through FlushWinnerList.
		FlushWinnerList();
	}
	
	public override void GetIMSI(String str)
	{
	}
	
	public override void UpdateRankerText(G2C_GetRankInfo info)
	{
	}
	
	public override void UpdateRankScore(int result)
	{
		
	}
	
	public override void Main()
	{
	}
} // Class:UipWinnerList
