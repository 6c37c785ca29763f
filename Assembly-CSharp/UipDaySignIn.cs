/*
 * Runs a daily sign-in page: SetupPage reads SignInManager's streak to mark the days already
 * signed and moves a highlight box to the current day. Pressing sign-in records today once, grants
 * a reward for the streak capped at 5, then hides this page and shows the top bar and home pages.
 */
using UnityEngine;

[System.Serializable]	
public class UipDaySignIn : UiPageIReadyGo {
	public UiBox				mBlackBg;
	public UiBox				mBg;
	public UiBox				mTitleBg;
	public UiBox[]				mDayBg;
	public UiBox[]				mDayTitle;
	public UiLabel[]			mAwradGoldNum;
	public UiLabel[]			mAwradItemNum;
	public UiBox				mHeightLineBox;
	public int					mHeightLineInterval;
	public UiBox[]				mSigined;
	public UiBox[]				mNeedSigin;
	public UiBoxButton			mSignIn;
	public UiBoxButton			mSkip;
	
	/// <summary>
	/// Slot the highlight box sits on now; CalculateHightLinePos moves relative to it, so it is
	/// updated after every move.
	/// </summary>
	private int					mSignedPos;
	
	public UipDaySignIn(){}
	
	public override void CreateChild()
	{
		AddControl( mBlackBg );
		AddControl( mBg );
		AddControl( mTitleBg );
		AddControl( mDayBg );
		AddControl( mDayTitle );
		AddControl( mAwradGoldNum );
		AddControl( mAwradItemNum );
		AddControl( mHeightLineBox );
		AddControl( mSigined );
		AddControl( mNeedSigin );
		AddControl( mSignIn );		
	}
	
	public override void Init()
	{
	}
	
	public override void OnShow()
	{
		mBlackBg.SetTexture( UiManager.Instance().GetBlackTexture() );
		
		SetupPage();
	}
	
    public override void OnButtonClick(UiButton button, int type)
    {
		UipTopBar		topBar;
		topBar			= ( UipTopBar )UiManager.Instance().GetUiPage( typeof( UipTopBar ) );
		
		UipHome			uiHome;
		uiHome			= ( UipHome )UiManager.Instance().GetUiPage( typeof( UipHome ) );
		
        if (button == mSignIn)
        {
			DoSignIn();
			
			Hide();

			// Each page is shown only if UiManager found it.
			if( topBar )
				topBar.Show();
			
			if( uiHome )
				uiHome.Show();
		}
    }
	
	private void DoSignIn()
	{
		// Only the day's first sign-in is recorded and rewarded; a streak of 7 is rewarded as 5.
		if( !SignInManager.Instance().IsTodaySignin() )
		{			
			SignInManager.Instance().SetSiginDay();

			int		series = SignInManager.Instance().GetSeries();
			
			series		= series >= 5 ? 5 : series;
			
			SignInManager.Instance().Reward( series );

			SetupPage();
		}
	}
	
	/// <summary>
	/// Resets every day to unsigned, then for a running streak marks the slots before the current
	/// day as signed and shows the current slot as signed or waiting.
	/// </summary>
	private void SetupPage()
	{
		int i = 0;
		
		for( i = 0; i < mSigined.Length; i++ )
			mSigined[ i ].Hide();
		
		for( i = 0; i < mNeedSigin.Length; i++ )
			mNeedSigin[ i ].Show();
		
		if( SignInManager.Instance().IsSeries() )
		{
			int			series;
			series		= SignInManager.Instance().GetSeries();
			
			int			signedNum;
			signedNum	= series;
			
			// With 7 slots a streak of 10 is capped at 6. Signed today with a streak of 3 gives 2,
			// so slots 0 and 1 are marked and slot 2 shows signed; not yet signed with a streak of
			// 3 marks slots 0 to 2 and leaves slot 3 waiting.
			if( signedNum > mSigined.Length - 1 )
				signedNum	= mSigined.Length - 1;
			
			if( SignInManager.Instance().IsTodaySignin() && series > mSigined.Length - 1 )
				signedNum	= mSigined.Length - 1;
			else if( SignInManager.Instance().IsTodaySignin() )
				signedNum	= series - 1;
			
			for( i = 0; i < signedNum; i++ )
			{
				if( i > mNeedSigin.Length - 1 )
				{
					break;
				}
				
				mNeedSigin[ i ].Hide();
			}
			
			for( i = 0; i < signedNum; i++ )
			{
				if( i > mSigined.Length - 1 )
				{
					break;
				}
				
				mSigined[ i ].Show();
			}

			CalculateHightLinePos( signedNum );
			
			if( !SignInManager.Instance().IsTodaySignin() )
			{
				// signedNum indexes both arrays directly, so it has to stay below both lengths.
				mSigined[ signedNum ].Hide();
				mNeedSigin[ signedNum ].Show();
			}
			else
			{
				mSigined[ signedNum ].Show();
				mNeedSigin[ signedNum ].Hide();
			}
			
			mSignedPos		= signedNum;
		}
		else
		{
			// Without a streak the highlight moves back to the first slot.
			CalculateHightLinePos( 0 );
			
			mSignedPos		= 0;
		}
	}
	
	private void CalculateHightLinePos( int index )
	{
		int				x;
		x				= mHeightLineBox.GetX();
		
		// The highlight moves from its current X by the distance from the last placed slot, so it
		// ends up index steps from the first slot; for example width 80 and interval 10 at index 2
		// puts it 180 right of the first slot.
		x				= x + ( ( index - mSignedPos ) * ( mHeightLineBox.GetWidth() + mHeightLineInterval ) );
		
		mHeightLineBox.SetX( x );
	}
	
	public override void Main(){}
}
