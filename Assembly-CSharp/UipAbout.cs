/*
 * About page that shows a text label and a code label under a title and decoration. Each time the
 * page shows, the code label is filled from CheatManager's string. Clicking the back button
 * returns to the previous page through UiManager and hides this page. When a "Goto" animation
 * ends, the page is hidden and its alpha is reset to 1.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UipAbout : UiPage  {
	//Public:
	public UiLabel		mText;
	public UiLabel 		mSpCode;
	
	public UiBox		mTitle;
	public UiBox		mDecoration;
	public UiBoxButton	mBack;
	//Public:
	
	//Private:
	
	//Private:
	
	public override void CreateChild()
	{
		AddControl( mDecoration );
		AddControl( mTitle );
		AddControl( mText );
		AddControl( mSpCode );
		AddControl( mBack );
	}
	
	private bool DoButtonAction( UiControl button )
	{
		if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( mBack, button ) )
		{
			Singleton<UiManager>.Instance().PopPrePage();
			Hide();
		}
		
		return true;
	}
	
	public override void OnShow()
	{
		mSpCode.SetText( CheatManager.Instance().GetSMString() );
	}
	
	public override void OnButtonClick( UiButton button, int type )
	{
		if( type == UiButton.ON_UI_BUTTON )
		{
			DoButtonAction( button );
		}
	}
	
	public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo )
	{
		if( animInfo.mAnimName == "Goto" )
		{
			Hide();
			SetAlpha( 1f );
		}
	}
	
	private void FadePageOut()
	{
		// The fade-out is named "Goto", so it ends in AnimCallBack. If the system page exists and
		// is hidden, it is shown at this page's z-order minus one. The subtraction is checked, so
		// it throws on overflow.
		Singleton< UiPageAnimationManager >.Instance().AnimPageFadeOut( this, "Goto", UiPageAnimationManager.EaseType.easeOutQuad );
		UiPage sysPage = Singleton<UiManager>.Instance().GetUiPage( typeof(UipSystem) );
		if( sysPage && !sysPage.IsVisible() )
		{
			sysPage.Show();
			sysPage.SetZOrder( checked( GetZOrder() - 1 ) );
		}
	}
	
	public override void Main()
	{
	}
} // Class:UipAbout
