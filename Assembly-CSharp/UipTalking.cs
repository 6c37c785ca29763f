/*
 * Modal story dialog for a level. Setup shows the level's opening text and RemindFinishLevel shows
 * its ending text. Both fill the character image, name and typing label, pause the typing, and
 * start a fade-in and popup. When the "Show" animation ends, clicks are enabled and typing starts.
 * While the dialog is visible and clickable, Tick moves the skip marker. A click on the invisible
 * button stops the typing if it is still running. Otherwise the click closes the dialog and, after
 * an opening story, moves on from the story page to the sub-career page.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UipTalking : UiDialogIReadyGo  {
	//Public:
	public UiBox 				mBg;
	public UiBox 				mTalkBg;
	public UiBox 				mCharactor;
	public UiBox 				mSkipBox;
	public UiLabel				mCharName;
	public UiTypingLabel 		mText;
	public UiButton 			mInvisibleBtn;
	//Public:
	
	//Private:
	private int					mSkipOrginY = 0;
	
	private bool 				mCanClick = false;
	
	private StroyData			mStroyData = null;
	
	/// <summary>
	/// True for ending text and false for opening text. Only false leads on to the sub-career page.
	/// </summary>
	private bool				mFinish = false;
	//Private:
	
	public override void CreateChild()
	{
		AddControl( mBg );
		AddControl( mTalkBg );
		AddControl( mCharactor );
		AddControl( mSkipBox );
		AddControl( mCharName );
		AddControl( mText );
		AddControl( mInvisibleBtn );
		
		mBg.SetTexture( Singleton<UiManager>.Instance().GetBlackTexture() );
	}
	
	public override void OnHide()
	{
		mStroyData = null;
		mCanClick = false;
	}
	
	public override void Setup( int levelId )
	{
		StroyData stroyData = StroyDataManager.Instance().GetStroyDate( levelId );
		// When there is no story for the level, nothing changes and the dialog is not shown.
		if( stroyData == null )
		{
			return;
		}
		
		mFinish = false;
		mStroyData = stroyData;
		
		// RemindFinishLevel only moves the marker back to this value. If it runs before any Setup,
		// the marker goes to Y 0.
		mSkipOrginY = mSkipBox._PosY;
        mSkipBox.SetY( mSkipOrginY );
        
		mCharactor.SetTexture( ObjectLoader.LoadTexture2D( stroyData.mCharactorPath ) );
		mCharName.SetText( stroyData.mCharName );
		mText.SetTotalStr( stroyData.mStroyText ); 
		// Typing stays paused until AnimCallBack calls Play at the end of the "Show" animation.
		mText.Pause();
		ShowModal();
		Singleton< UiPageAnimationManager >.Instance().AnimPageFadeIn( this, "Show", UiPageAnimationManager.EaseType.linear );
		Singleton< UiPageAnimationManager >.Instance().AnimPagePopupOut( this, string.Empty );
	}
	
	public override void RemindFinishLevel( int levelId )
	{
		StroyData stroyData = StroyDataManager.Instance().GetStroyDate( levelId );
		if( stroyData == null )
		{
			return;
		}
		
		mFinish = true;
		mStroyData = stroyData;
		
		mSkipBox.SetY( mSkipOrginY );
        
		mCharactor.SetTexture( ObjectLoader.LoadTexture2D( stroyData.mCharactorPath ) );
		mCharName.SetText( stroyData.mCharName );
		mText.SetTotalStr( stroyData.mEndText ); 
		mText.Pause();
		ShowModal();
		Singleton< UiPageAnimationManager >.Instance().AnimPageFadeIn( this, "Show", UiPageAnimationManager.EaseType.linear );
		Singleton< UiPageAnimationManager >.Instance().AnimPagePopupOut( this, string.Empty );
	}
	
	protected override void Tick( float deltaTime )
	{
		if( IsVisible() && mCanClick )
		{	
        	// Only the second assignment is kept, so Y = origin - 40 * PingPong(time, 0.5), which
        	// ranges from origin down to origin - 20. For example, at time 0.25 the marker is at
        	// origin - 10, at 0.5 at origin - 20, and at 0.75 back at origin - 10.
        	mSkipBox._PosY = (int)( mSkipOrginY + Mathf.Sin( Time.time ) * 3 );
	        int skipY = (int)(mSkipOrginY - 40 * Mathf.PingPong(Time.time, 0.5f) );
	        mSkipBox._PosY = skipY;
		}
	}
	
	public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo )
	{
		if( animInfo.mAnimName == "Show" )
		{
			mCanClick = true;
			mText.Play();
			SetAlpha( 1f );
		}
	}
	
	public override void OnButtonClick( UiButton button, int type )
	{
		if( type == UiButton.ON_UI_BUTTON )
		{
			DoButtonAction( button );
		}
	}
	
	private void DoButtonAction( UiButton button )
	{
		// Clicks before the "Show" callback or after OnHide are ignored because mCanClick is false
		// then.
		if( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( button, mInvisibleBtn ) && mCanClick )
		{
			if( mText.IsPlaying() )
			{
				mText.Stop();
			}
			else
			{
				// With a level id of 0 or no career data, the click does nothing and the dialog
				// stays open.
				if( mStroyData.mLevelId != 0 )
				{
					CareerData data = CareerManager.Instance().GetCareer( mStroyData.mLevelId );
					if( data != null )
					{
						Hide();
						if( !mFinish )
						{
							UipStroy stroyUI = (UipStroy)( Singleton<UiManager>.Instance().GetUiPage( typeof(UipStroy) ) );
							if( stroyUI )
							{
								stroyUI.Hide();
							}
							// The sub-career page is fetched as the page after UipStroy under the
							// name "UipSubCareer" and set up with the level's career data.
							UipSubCareer subCareerPage = (UipSubCareer)(Singleton<UiManager>.Instance().GetNextPage(typeof(UipStroy), "UipSubCareer" ));
							subCareerPage.SetupPage( data );
						}
					}
				}
			}
		}
	}

	public override void Main()
	{
	}
} // Class:UipTalking
