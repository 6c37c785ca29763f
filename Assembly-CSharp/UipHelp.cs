/*
 * Help page that adds its decoration, title, text and back button as children. Clicking the back
 * button returns to the previous page through UiManager and hides this page. When a "Goto"
 * animation ends, the page is also hidden and its alpha is reset to 1.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UipHelp : UiPage  {
	//Public:
	public UiBox		mDecoration;
	public UiLabel 		mText;
	
	public UiBox		mTitle;
	public UiBoxButton	mBack;
	//Public:
	
	//Private:
	
	//Private:
	
	
	public override void CreateChild()
	{
		AddControl( mDecoration );
		AddControl( mTitle );
		AddControl( mText );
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
		// Naming the fade-out "Goto" ties its end to AnimCallBack. If the system page exists and
		// is hidden, it is shown at this page's z-order minus one, using checked arithmetic.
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
} // Class:UipHelp
