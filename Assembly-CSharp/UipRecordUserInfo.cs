/*
 * Dialog that asks for a mobile number before a challenge. RefreshMask clears the tip and puts the
 * stored number on the number button. Tapping that button opens an edit dialog, and OnChangeMobile
 * validates and saves the edited text through PlayerRankerManager. OK validates the text on the
 * button and, if it is valid, starts the fade-out and the challenge on the stations page. Skip
 * does the same without validating. The page is actually hidden only when its "Hide" animation
 * ends.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UipRecordUserInfo : UiDialogIReadyGo  {
	//Public:
	public UiBox mPanelBg;
	public UiLabel mTitleLabel;
	public UiLabel mContentLabel;
	public UiLabel mTipLabel;
	public UiLabel mMobileLabel;
	public UiLabelButton mMobileLBtn;
	public UiBoxButton mOKBtn;
	public UiBoxButton mSkipBtn;
	//Public:
	
	//Private:
	//Private:
	
	public override void CreateChild()
	{
		AddControl( mPanelBg );
		AddControl( mTitleLabel );
		AddControl( mContentLabel );
		AddControl( mTipLabel );
		AddControl( mMobileLabel );
		AddControl( mMobileLBtn );
		AddControl( mOKBtn );
		AddControl( mSkipBtn );
	}
	
	public override void OnShow()
	{
		UiPageAnimationManager.AnimInfo ani = null;
		ani = Singleton< UiPageAnimationManager >.Instance().AnimPageFadeIn( this, "Show", UiPageAnimationManager.EaseType.linear );
		// Both show animations get mDependsTime set to false, as do the ones in BeginHide.
		ani.mDependsTime = false;
		ani = Singleton< UiPageAnimationManager >.Instance().AnimScalePopup( this, "Show", UiPageAnimationManager.EaseType.easeInQuad,
				UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f );
		ani.mDependsTime = false;
	}
	
	public override void OnButtonClick( UiButton button, int type )
	{
		if( type == UiButton.ON_UI_BUTTON )
		{
			if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( mOKBtn, button ) )
			{
				CheckMobile();
			}else if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( mMobileLBtn, button ) )
			{
				ChangeMobileNum();
			}else if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( mSkipBtn, button ) )
			{
				// The fade-out starts first, and the challenge then starts at once if the stations
				// page exists. Hide itself waits for the "Hide" animation callback.
				BeginHide();
				UipStations stationPage = (UipStations)(Singleton<UiManager>.Instance().GetUiPage( typeof(UipStations) ) );
				if( stationPage )
				{
					stationPage.DoChanllenge();
				}
			}
		}
	}
	
	private void ChangeMobileNum()
	{
		CallSysDialog info = new CallSysDialog();
		info.mTitle = GameMessageManager.Instance().GetString( TextForMatID.DIALOG_COMMON_TITLE_TIP );
		info.mText = mMobileLBtn.mContext.GetText();
		// The edit callback passes the text to OnChangeMobile and returns true even when the
		// number is rejected. The dialog starts from the button's current text, and 11 is passed
		// to CreateEditDialog.
		info.mEditChangeCallBack = delegate(String str)
		{
			OnChangeMobile( str );
			return true;
		};
		SystemCaller.Instance().CreateEditDialog( info, 11 );
	}
	
	// Before the dialog shows: the stored number on its button and no tip left from before.
	public virtual void RefreshMask()
	{
		mTipLabel.SetText( string.Empty );
		mMobileLBtn.SetText( PlayerRankerManager.Instance().GetUserMobileNum() );
	}
	
	private void OnChangeMobile(String str)
	{
		// Newlines and spaces are removed first, so "123 4567 8901" becomes "12345678901" and then
		// passes the check below.
		str = str.Replace( "\n", string.Empty );
		str = str.Replace( " ", string.Empty );
		// A number is accepted only if it is non-empty, exactly 11 characters, starts with "1" and
		// passes StringIsNumber. A failed number shows the error tip and saves nothing.
		if( string.IsNullOrEmpty( str ) || (str.Length != 11) || !str.StartsWith("1") || !StringEx.StringIsNumber(str) )
		{
			mTipLabel.SetText( GameMessageManager.Instance().GetString( TextForMatID.DIALOG_ERROR_MOBILENUM ) );
			return;
		}
		mTipLabel.SetText( string.Empty );
		mMobileLBtn.SetText( str );
		// UpdateUserMobileNum runs between SetIsLockMobile(false) and SetIsLockMobile(true), so
		// the lock is left set afterward.
		PlayerRankerManager.Instance().SetIsLockMobile(false);
		PlayerRankerManager.Instance().UpdateUserMobileNum(str);
		PlayerRankerManager.Instance().SetIsLockMobile(true);
	}
	
	
	private void CheckMobile()
	{
		string mobileNum = mMobileLBtn.mContext.GetText();
		// This is the same rule as OnChangeMobile, applied to the button text without stripping
		// spaces or newlines.
		if( string.IsNullOrEmpty( mobileNum ) || (mobileNum.Length != 11) || !mobileNum.StartsWith("1") || !StringEx.StringIsNumber(mobileNum) )
		{
			mTipLabel.SetText( GameMessageManager.Instance().GetString( TextForMatID.DIALOG_ERROR_MOBILENUM ) );
			return;
		}
		mTipLabel.SetText( string.Empty );
		BeginHide();
		
		UipStations stationPage = (UipStations)(Singleton<UiManager>.Instance().GetUiPage( typeof(UipStations) ) );
		if( stationPage )
		{
			stationPage.DoChanllenge();
		}
	}
	
	public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo )
	{
		if( animInfo.mAnimName == "Hide" )
		{
			Hide();
			// After the "Hide" fade the dialog is hidden and its alpha is reset to 1.
			SetAlpha( 1f );
		}
	}
	
	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo ani = null;
		ani = Singleton< UiPageAnimationManager >.Instance().AnimPageFadeOut( this, "Hide", UiPageAnimationManager.EaseType.linear );
		ani.mDependsTime = false;
		// The scale runs from 30, 30 to 80, 60, the reverse of the order used in OnShow, and is
		// named "Hide" so AnimCallBack can finish the close.
		ani = Singleton< UiPageAnimationManager >.Instance().AnimScalePopup( this, "Hide", UiPageAnimationManager.EaseType.easeInQuad,
				UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f );
		ani.mDependsTime = false;
	}
	
	public override void Main()
	{
	}
} // Class:UipRecordUserInfo
