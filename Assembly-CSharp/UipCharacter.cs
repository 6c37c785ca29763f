/*
 * Drives a character page where the player steps through the characters held by CharacterManager,
 * sees each one's skill values and price, and can select, buy or level up the one shown. OnShow
 * starts at the character in use, and each navigation, purchase or upgrade re-runs
 * RefreshCharacterInfo so labels, skill bars and buttons match the character at
 * mCurSelCharacterIndex. Buying and upgrading check the wallet first: with enough funds a
 * confirmed call pays and unlocks or levels up, otherwise a dialog on the UipBuyItems page offers
 * a top-up. The mWanna flags record which action waited on a top-up so the wallet callbacks can
 * resume or drop it.
 */
using UnityEngine;
using System;

[Serializable]
public class UipCharacter : UiPageIReadyGo, IWallet {
	public UiBox		mBg;
	public UiBox		mPageTitle;
	public UiBox		mSkillBg;
	public UiBox		mCharacterTitle;
	public UiBox[]		mArrow;
	public UiLabel[]	mCurData;
	public UiLabel[]	mNextData;
	public UiLabel		mPaymentDesc;
	public UiBox		mCharacterBox;
	public UiBox		mCurrencyBox;
	public UiBox		mNPCBox;
	public UiLabel		mNPCText;
	public UiLabel		mNPCName;
	public UiLabel		mNPCLevel;
	public UiButton		mPrevBtn;
	public UiButton		mNextBtn;
	public UiButton		mUpgradeBtn;
	public UiButton		mSelectBtn;
	public UiButton		mBuyCharacterBtn;
	public UiBox		mUpgradeText;
	public UiBox		mSelectText;
	public UiBox		mBuyText;
	public UiBox		mCurCharacterFlag;
	public UiBox		mLockFlag;
	public UiSkillBar[]	mSkillBarList;
	public Texture2D	mGoldTexture;
	public Texture2D	mGemTexture;
	
	/// <summary>
	/// Index into CharacterManager's character list of the character on display; the prev and next
	/// buttons keep it within 0 to count minus 1.
	/// </summary>
	private int		mCurSelCharacterIndex;
	/// <summary>
	/// Set when a gold purchase was cut short by low funds and a top-up was offered;
	/// OnExchangeGoldSuccess reads it to retry, while CancelBuyCharacter and OnExchangeGoldFail
	/// clear it.
	/// </summary>
	private bool	mWannaBuyGoldCharacter;
	/// <summary>
	/// Same role as the gold flag, for a purchase priced in gems.
	/// </summary>
	private bool	mWannaBuyGemCharacter;
	/// <summary>
	/// Same role for a level-up that lacked gold; cleared by CancelUpgradeCharacter and
	/// OnExchangeGoldFail.
	/// </summary>
	private bool	mWannaUpgradeCharacter;
	private int		mCurGem;
	/// <summary>
	/// Created in OnShow only when null and deleted in OnHide, so it exists only while the page is
	/// shown; PlayCharacterSound does nothing while it is null.
	/// </summary>
	private Sound	mCharacterSound;
	
    public UipCharacter() 
	{
		// Three slots; RefreshCharacterInfo stops filling skills at the shortest of this array,
		// mCurData and mNextData.
		mSkillBarList 	= new UiSkillBar[ 3 ];
	}
	
	public override void Init() 
	{
	}
	
	public override void CreateChild() 
	{	
		AddControl( mBg);
		AddControl( mPageTitle);
		AddControl( mSkillBg);
		AddControl( mCharacterTitle);
		AddControl( mArrow);
		AddControl( mCurData);
		AddControl( mNextData);
		AddControl( mPaymentDesc);
		AddControl( mCharacterBox);
		AddControl( mCurrencyBox);
		AddControl( mNPCBox);
		AddControl( mNPCText);
		AddControl( mNPCName);
		AddControl( mNPCLevel);
		AddControl( mPrevBtn);
		AddControl( mNextBtn);
		AddControl( mUpgradeBtn);
		AddControl( mSelectBtn);
		AddControl( mBuyCharacterBtn);
		AddControl( mUpgradeText);
		AddControl( mSelectText);
		AddControl( mBuyText);
		AddControl( mCurCharacterFlag);
		AddControl( mLockFlag);
		
		AddControl( mSkillBarList);
	}
	
	public override void OnShow()
	{
		// Subscribes the page to wallet notifications, which come back through the IWallet methods
		// at the end of the class; OnHide removes the subscription.
		WalletManager.Instance().RegisterNotify( this );

		if( mCharacterSound == null )
			mCharacterSound 				= SoundManager.Instance().CreateSound();

		// Opens on the character in use rather than on whichever index was last browsed.
		Character curCharacter				= CharacterManager.Instance().GetCurCharacter();
		mCurSelCharacterIndex				= CharacterManager.Instance().GetCharacterIndex( curCharacter );

		// Both calls read mCurSelCharacterIndex, so the index must be set before them.
		RefreshCharacterInfo();
		PlayCharacterSound();
		mCurGem								= ( int )WalletManager.Instance().GetCurrentGem();
	}
	
	protected override void Tick( float deltaTime )
	{
		base.Tick( deltaTime );
	}
	
	public override void OnHide()
	{
		WalletManager.Instance().UnRegisterNotify( this );

		if( mCharacterSound != null )
		{
			mCharacterSound.Delete();
			mCharacterSound					= null;
		}
	}
	
	public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo )
	{
		// When the Hide animation reports back, alpha returns to 1 so the page is opaque the next
		// time it appears.
		if( animInfo.mAnimName == "Hide" )
			SetAlpha( 1.0f );
	}

	private void BeginHide()
	{
		// Both animations carry the name Hide, which AnimCallBack matches to restore alpha.
		UiPageAnimationManager.AnimInfo	animInfo;

		animInfo					= UiPageAnimationManager.Instance().AnimPageFadeOut( this, "Hide", UiPageAnimationManager.EaseType.linear );
		animInfo.mDependsTime		= false;
		animInfo					= UiPageAnimationManager.Instance().AnimScalePopup( this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f );
		animInfo.mDependsTime		= false;
	}
	
	/// <summary>
	/// Routes a clicked control to its action and always returns false. At either end of the list
	/// prev and next only re-clamp the index and skip the refresh and sound, so the page stays as
	/// it is.
	/// </summary>
	private bool DoButtonAction( UiControl button )
	{
		if( button == mPrevBtn )
		{
			if( mCurSelCharacterIndex <= 0 )
				mCurSelCharacterIndex	=  0;
			else
			{
				mCurSelCharacterIndex--;
				RefreshCharacterInfo();
				PlayCharacterSound();
			}
		}
		else if( button == mNextBtn )
		{
			// With 4 characters, pressing next at index 3 keeps it at 3.
			if( mCurSelCharacterIndex >= CharacterManager.Instance().GetCharacterCount() - 1 )
				mCurSelCharacterIndex		= CharacterManager.Instance().GetCharacterCount() - 1;
			else
			{
				mCurSelCharacterIndex++;
				RefreshCharacterInfo();
				PlayCharacterSound();
			}	
		}
		else if( button == mUpgradeBtn )
		{
			DoUpgradeCharacter( true );
		}
		else if( button == mSelectBtn )
		{
			// Only an owned character can become current; the flag and select button are updated
			// directly instead of through a full refresh.
			Character		character			= CharacterManager.Instance().GetCharacterByIndex( mCurSelCharacterIndex );
			
			if( CharacterManager.Instance().IsOwnedCharacter( character ) )
			{
				CharacterManager.Instance().SetCurCharacter( character );
				mCurCharacterFlag.SetVisible( true );
				mSelectBtn.Enable( false );
			}
		}
		else if( button == mBuyCharacterBtn )
		{
			DoBuyCharacter( true );
		}

		return false;	
	}
	
	/// <summary>
	/// Rebuilds the widgets from the character at mCurSelCharacterIndex and changes nothing if that
	/// index yields no character. Ownership decides between the upgrade and select controls and the
	/// buy controls; reaching max level hides the next-value previews and the price.
	/// </summary>
	private void RefreshCharacterInfo()
	{
		CharacterManager		characterManager;
		characterManager		= CharacterManager.Instance();
		
		Character				character;
		character				= characterManager.GetCharacterByIndex( mCurSelCharacterIndex );
		
		if( character == null )
			return;
		
		mNPCName.SetText( character.GetCharacterName() );
		mNPCText.SetText( character.GetCharacterDescribe() );
		mNPCLevel.SetText( StringEx.ComposeString( GameMessageManager.Instance().GetString( 1174 ), new int[]{ character.GetCurLevel(), character.GetMaxLevel() } ) );
		mCharacterBox.SetTexture( ObjectLoader.LoadTexture2D( character.GetTexturePath() ) );
		
		int		 				index			= 0;
		bool					isActive;
		bool					isReachMaxLevel;
		bool					isCurCharacter;
		isActive				= characterManager.IsOwnedCharacter( character );
		isReachMaxLevel			= character.ReachMaxLevel();
		isCurCharacter			= ( character == characterManager.GetCurCharacter() );
		
		string					curDesc;
		string					nextDesc;
		string					maxDesc;
		
		// One row per skill, stopping at the shortest widget array, so with 3 bars a character
		// with 5 skills shows only its first 3; rows past the character's skill count keep
		// whatever text they had.
		foreach( CharacterSkill characterSkill in character.mSkillList )
		{
			if( index >= mCurData.Length || index >= mNextData.Length || index >= mSkillBarList.Length )
			{
				break;
			}
			
			curDesc		= characterSkill.GetSkillDesc();
			nextDesc	= characterSkill.GetNextSkillDesc();
			maxDesc		= characterSkill.GetMaxSkillDesc();
			
			// Owned: current and next values on separate labels. Not owned: the current value and
			// the max-level value joined on one label, since the next labels are hidden further
			// down.
			if( isActive )
			{
				mCurData[ index ].SetText( StringEx.ComposeString( curDesc, new float[]{ characterSkill.GetCurRatio() } ) );
				mNextData[ index ].SetText( StringEx.ComposeString( nextDesc, new float[]{ characterSkill.GetNextRatio() } ) );
			}
			else
			{
				mCurData[ index ].SetText( StringEx.ComposeString( curDesc, new float[]{ characterSkill.GetCurRatio() } ) + StringEx.ComposeString( maxDesc, new float[]{ characterSkill.GetLastRatio() } ) );
			}

			mSkillBarList[ index ].SetMaxWidth( characterSkill.GetSkillBarWidth() );
			mSkillBarList[ index ].SetMaxValue( characterSkill.GetLastRatio() );
			mSkillBarList[ index ].SetCurValue( characterSkill.GetCurRatio() );
			mSkillBarList[ index ].SetNextValue( characterSkill.GetNextRatio() );
			// The next-value preview appears only for an owned character that can still level up.
			mSkillBarList[ index ].VisibleNextValue( isActive && !isReachMaxLevel );
			
			index++;
		}
		
		foreach( UiBox box in mArrow )
		{
			box.SetVisible( !isReachMaxLevel && isActive );
		}
		
		foreach( UiLabel label in mNextData )
		{
			label.SetVisible( !isReachMaxLevel && isActive );
		}
		
		// Upgrade is disabled at max level and select is disabled for the character already in
		// use; both are hidden outright when the character is not owned.
		mUpgradeBtn.Enable( !isReachMaxLevel );
		mSelectBtn.Enable( !isCurCharacter );
		
		mUpgradeBtn.SetVisible( isActive );
		mSelectBtn.SetVisible( isActive );
		mUpgradeText.SetVisible( isActive );
		mSelectText.SetVisible( isActive );
		
		mBuyCharacterBtn.SetVisible( !isActive );
		mBuyText.SetVisible( !isActive );
		mCurCharacterFlag.SetVisible( isCurCharacter );
		mLockFlag.SetVisible( !isActive );
		
		// Owned characters show the gold cost of their next level; unowned ones show the gem price
		// if it is positive and otherwise the gold price, the same choice DoBuyCharacter makes.
		if( isActive )
		{
			mPaymentDesc.SetText( StringEx.ComposeString( GameMessageManager.Instance().GetString( 1173 ), new int[]{ character.GetNextLevelGoldPrice() } ) );
			mCurrencyBox.SetTexture( mGoldTexture );
		}
		else
		{
			if( character.GetGemPrice() > 0 )
			{
				mPaymentDesc.SetText( StringEx.ComposeString( GameMessageManager.Instance().GetString( 1183 ), new int[]{ character.GetGemPrice() } ) );
				mCurrencyBox.SetTexture( mGemTexture );
			}
			else
			{
				mPaymentDesc.SetText( StringEx.ComposeString( GameMessageManager.Instance().GetString( 1183 ), new int[]{ character.GetGoldPrice() } ) );
				mCurrencyBox.SetTexture( mGoldTexture );
			}
		}
		
		// At max level the price and currency icon are hidden whether or not the character is
		// owned.
		mPaymentDesc.SetVisible( !isReachMaxLevel );
		mCurrencyBox.SetVisible( !isReachMaxLevel );
		
		// With 4 characters, index 0 hides prev and index 3 hides next.
		mPrevBtn.SetVisible( mCurSelCharacterIndex > 0 );
		mNextBtn.SetVisible( mCurSelCharacterIndex < CharacterManager.Instance().GetCharacterCount() - 1 );
	}

	private void PlayCharacterSound()
	{
		Character		character;
		character		= CharacterManager.Instance().GetCharacterByIndex( mCurSelCharacterIndex );
		
		if( mCharacterSound != null && character != null )
		{
			ESndCharacterSound 		sound;
			// The character's sound id is cast straight to ESndCharacterSound.
			sound					= ( ESndCharacterSound )character.GetSoundID();
			mCharacterSound.Play( sound );
		}
	}
	
	/// <summary>
	/// IsConfirm false asks through a dialog first; true pays at once. Missing or already owned
	/// characters are ignored, and a positive gem price sends the purchase to gems, otherwise to
	/// gold.
	/// </summary>
	private void DoBuyCharacter( bool IsConfirm )
	{
		Character		character;
		character		= CharacterManager.Instance().GetCharacterByIndex( mCurSelCharacterIndex );
		
		if( character == null || CharacterManager.Instance().IsOwnedCharacter( character ) )
			return;
		
		int				price;
		price			= character.GetGoldPrice();
		
		int				gemPrice;
		gemPrice		= character.GetGemPrice();
		
		if( gemPrice > 0 )
			BuyCharacterByGem( character, IsConfirm );
		else
			BuyCharacterByMoney( character, IsConfirm );
	}

	private void BuyCharacterByGem( Character character, bool IsConfirm )
	{		
		if( character == null )
			return;
		
		int				price;
		price			= character.GetGemPrice();
		
		int				money;
		money			= ( int )WalletManager.Instance().GetCurrentGem();
		
		// Enough gems: a confirmed call places the gem order, unlocks and saves the character,
		// shows a toast and refreshes; only dialog.mText is used here, as the toast message.
		if( money >= price )
		{
			if( IsConfirm )
			{
				mWannaBuyGemCharacter	= false;
				
				WalletManager.Instance().PurchaseOrderByGem( price, null, CancelBuyCharacter );
				
				CharacterManager.Instance().UnlockCharacter( character );
				CharacterManager.Instance().SaveCharacterData();
				
				CallSysDialog								dialog;
				dialog				= new CallSysDialog();
				dialog.mTitle		= GameMessageManager.Instance().GetString( 1162 );
				dialog.mOKText		= GameMessageManager.Instance().GetString( 1020 );
				dialog.mText		= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1169 ), new string[]{ character.GetCharacterName() } );
			
				SystemCaller.Instance().CreateToast( dialog.mText );
				
				RefreshCharacterInfo();

				// Goes through the select branch, which now passes its ownership check, to make
				// the new character current and update the flag and select button.
				DoButtonAction( mSelectBtn );
			}
			else
			{
				// Asks first; OK calls ConfirmBuyCharacter, which re-enters DoBuyCharacter with
				// IsConfirm true, so funds are checked again at that moment.
				CallSysDialog								dialog;
				dialog				= new CallSysDialog();
				dialog.mTitle		= GameMessageManager.Instance().GetString( 1165 );
				dialog.mText		= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1181 ), new object[]{ character.GetCharacterName(), price, money } );
				dialog.mOKText		= GameMessageManager.Instance().GetString( 1167 );
				dialog.mCancelText	= GameMessageManager.Instance().GetString( 1066 );
				dialog.mCancelCallBack	= CancelBuyCharacter;
				dialog.mOKCallBack	= ConfirmBuyCharacter;
				
				UipBuyItems			buyCashPage;
				buyCashPage			= ( UipBuyItems )UiManager.Instance().GetUiPage( typeof( UipBuyItems ) );
				
				// The dialog appears only if the page exists and is not already showing, so a
				// request made while one is open is dropped.
				if( buyCashPage && !buyCashPage.IsVisible() )
					buyCashPage.CreateWindow( dialog, false, 7 );
			}
		}
		else
		{
			// Too few gems: the pending purchase is flagged and OK leads to GotoGemPurchase with
			// the gem price carried in mObject.
			string				delta;
			delta				= string.Empty;;
			mWannaBuyGemCharacter	= true;
			
			// An extra message is added only when CanFristPurchase holds; otherwise the format
			// receives an empty string.
			if( WalletManager.Instance().CanFristPurchase() )
				delta				= GameMessageManager.Instance().GetString( 1072 );

			CallSysDialog		dialog;
			dialog				= new CallSysDialog();
			dialog.mObject		= price;
			dialog.mTitle		= GameMessageManager.Instance().GetString( 1165 );
			dialog.mText		= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1182 ), new object[]{ price, delta } );
			dialog.mOKText		= GameMessageManager.Instance().GetString( 1074 );
			dialog.mCancelText	= GameMessageManager.Instance().GetString( 1066 );
			dialog.mOKCallBack	= GotoGemPurchase;
			dialog.mCancelCallBack	= CancelBuyCharacter;
			
			UipBuyItems			buyCashPage;
			buyCashPage			= ( UipBuyItems )UiManager.Instance().GetUiPage( typeof( UipBuyItems ) );
			
			if( buyCashPage && !buyCashPage.IsVisible() )
				buyCashPage.CreateWindow( dialog, false, 7 );
		}
	}
	
	private void BuyCharacterByMoney( Character character, bool IsConfirm )
	{		
		if( character == null )
			return;
		
		int				price;
		price			= character.GetGoldPrice();
		
		int				money;
		money			= ( int )WalletManager.Instance().GetCurrMoney();
		
		// Same flow as the gem purchase, paid in gold: MoneyAddition with the negated price
		// deducts it, so 500 gold and a price of 300 leave 200.
		if( money >= price )
		{
			if( IsConfirm )
			{
				mWannaBuyGoldCharacter	= false;
				
				WalletManager.Instance().MoneyAddition( 0 - price );
				
				CharacterManager.Instance().UnlockCharacter( character );
				CharacterManager.Instance().SaveCharacterData();
				
				CallSysDialog								dialog;
				dialog				= new CallSysDialog();
				dialog.mTitle		= GameMessageManager.Instance().GetString( 1162 );
				dialog.mOKText		= GameMessageManager.Instance().GetString( 1020 );
				dialog.mText		= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1169 ), new string[]{ character.GetCharacterName() } );
			
				SystemCaller.Instance().CreateToast( dialog.mText );
				
				RefreshCharacterInfo();
				
				DoButtonAction( mSelectBtn );
			}
			else
			{
				CallSysDialog								dialog;
				dialog				= new CallSysDialog();
				dialog.mTitle		= GameMessageManager.Instance().GetString( 1165 );
				dialog.mText		= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1166 ), new object[]{ character.GetCharacterName(), price, money } );
				dialog.mOKText		= GameMessageManager.Instance().GetString( 1167 );
				dialog.mCancelText	= GameMessageManager.Instance().GetString( 1066 );
				dialog.mCancelCallBack	= CancelBuyCharacter;
				dialog.mOKCallBack	= ConfirmBuyCharacter;
				
				UipBuyItems			buyCashPage;
				buyCashPage			= ( UipBuyItems )UiManager.Instance().GetUiPage( typeof( UipBuyItems ) );
				
				if( buyCashPage && !buyCashPage.IsVisible() )
					buyCashPage.CreateWindow( dialog, false, 7 );
			}
		}
		else
		{
			// Too little gold: the pending purchase is flagged and the top-up amount comes from
			// GarageManager.GetDeltaMoney.
			string				delta;
			delta				= string.Empty;;
			mWannaBuyGoldCharacter	= true;
			
			if( WalletManager.Instance().CanFristPurchase() )
				delta				= GameMessageManager.Instance().GetString( 1072 );
			
			int					deltaMoney;
			deltaMoney			= GarageManager.Instance().GetDeltaMoney( price );
			
			CallSysDialog		dialog;
			dialog				= new CallSysDialog();
			dialog.mObject		= deltaMoney;
			dialog.mTitle		= GameMessageManager.Instance().GetString( 1165 );
			dialog.mText		= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1168 ), new object[]{ price, delta } );
			
			IAPCodeUnit			iap;
			iap					= PurchaseManager.Instance().GetIAPUnit( deltaMoney );
			
			// Without an IAP unit for that amount the method returns before any dialog is shown.
			if( iap == null )
				return;
			
			dialog.mExText		= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1120 ), new string[]{ iap.mValue, iap.mDesc } );

			dialog.mOKText		= GameMessageManager.Instance().GetString( 1074 );
			dialog.mCancelText	= GameMessageManager.Instance().GetString( 1066 );
			dialog.mOKCallBack	= GotoMoneyPurchase;
			dialog.mCancelCallBack	= CancelBuyCharacter;
			
			UipBuyItems			buyCashPage;
			buyCashPage			= ( UipBuyItems )UiManager.Instance().GetUiPage( typeof( UipBuyItems ) );
			
			if( buyCashPage && !buyCashPage.IsVisible() )
				buyCashPage.CreateWindow( dialog, false, 7 );		
		}
	}
	
	/// <summary>
	/// Drops any pending purchase so a later successful exchange does not resume it.
	/// </summary>
	private bool CancelBuyCharacter( System.Object obj )
	{
		mWannaBuyGoldCharacter				= false;
		mWannaBuyGemCharacter				= false;
		
		return true;
	}
	
	private bool ConfirmBuyCharacter( System.Object obj )
	{
		DoBuyCharacter( true );
		
		return true;
	}
	
	/// <summary>
	/// Only owned characters can be upgraded, priced at the gold cost of their next level. A
	/// confirmed call with enough gold deducts the price, then raises and saves the level unless
	/// the character is already at max level, in which case the level is left as is and a different
	/// message is toasted.
	/// </summary>
	private void DoUpgradeCharacter( bool IsConfirm )
	{
		Character		character;
		character		= CharacterManager.Instance().GetCharacterByIndex( mCurSelCharacterIndex );
		
		if( character == null || !CharacterManager.Instance().IsOwnedCharacter( character ) )
			return;
		
		int				price;
		price			= character.GetNextLevelGoldPrice();
		
		if( ( int )WalletManager.Instance().GetCurrMoney() >= price )
		{
			if( IsConfirm )
			{
				mWannaUpgradeCharacter				= false;
				
				WalletManager.Instance().MoneyAddition( 0 - price );
				
				CallSysDialog								dialog;
				dialog				= new CallSysDialog();
				dialog.mTitle		= GameMessageManager.Instance().GetString( 1162 );
				dialog.mOKText		= GameMessageManager.Instance().GetString( 1020 );
				
				if( character.ReachMaxLevel() )
				{
					dialog.mText			= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1163 ), new string[]{ character.GetCharacterName() } );
				}
				else
				{
					// Level 2 becomes 3 and is saved before the message is composed, so the toast
					// shows 3.
					character.SetCurLevel( character.GetCurLevel() + 1 );
					CharacterManager.Instance().SaveCharacterData();
					
					dialog.mText				= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1164 ), new object[]{ character.GetCharacterName(), character.GetCurLevel() } );
					// Refreshes after the level change so the labels, bars and price show the new
					// level.
					RefreshCharacterInfo();
					
				}
				SystemCaller.Instance().CreateToast( dialog.mText );
			}
			else
			{
				CallSysDialog								dialog;
				dialog				= new CallSysDialog();
				dialog.mTitle		= GameMessageManager.Instance().GetString( 1162 );
				dialog.mText		= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1170 ), new object[]{ character.GetCharacterName(), price, WalletManager.Instance().GetCurrMoney() } );
				dialog.mOKText		= GameMessageManager.Instance().GetString( 1167 );
				dialog.mCancelText	= GameMessageManager.Instance().GetString( 1066 );
				dialog.mCancelCallBack	= CancelUpgradeCharacter;
				dialog.mOKCallBack	= ConfirmUpgradeCharacter;
				
				UipBuyItems			buyCashPage;
				buyCashPage			= ( UipBuyItems )UiManager.Instance().GetUiPage( typeof( UipBuyItems ) );
				
				if( buyCashPage && !buyCashPage.IsVisible() )
					buyCashPage.CreateWindow( dialog, false, 4 );
			}
		}
		else
		{
			// Too little gold for the level-up: flagged for OnExchangeGoldSuccess, and OK leads to
			// GotoMoneyPurchase with the top-up amount in mObject.
			string				delta;
			delta				= string.Empty;;
			mWannaUpgradeCharacter	= true;
			
			if( WalletManager.Instance().CanFristPurchase() )
				delta				= GameMessageManager.Instance().GetString( 1072 );
			
			int					deltaMoney;
			deltaMoney			= GarageManager.Instance().GetDeltaMoney( price );
			
			CallSysDialog		dialog;
			dialog				= new CallSysDialog();
			dialog.mObject		= deltaMoney;
			dialog.mTitle		= GameMessageManager.Instance().GetString( 1162 );
			dialog.mText		= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1171 ), new object[]{ price, delta } );
			
			IAPCodeUnit			iap;
			iap					= PurchaseManager.Instance().GetIAPUnit( deltaMoney );
			
			if( iap == null )
				return;
			
			dialog.mExText		= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1120 ), new string[]{ iap.mValue, iap.mDesc } );

			dialog.mOKText		= GameMessageManager.Instance().GetString( 1074 );
			dialog.mCancelText	= GameMessageManager.Instance().GetString( 1066 );
			dialog.mOKCallBack	= GotoMoneyPurchase;
			dialog.mCancelCallBack	= CancelUpgradeCharacter;
			
			UipBuyItems			buyCashPage;
			buyCashPage			= ( UipBuyItems )UiManager.Instance().GetUiPage( typeof( UipBuyItems ) );
			
			if( buyCashPage && !buyCashPage.IsVisible() )
				buyCashPage.CreateWindow( dialog, false, 1 );		
		}
	}
	
	private bool CancelUpgradeCharacter( System.Object obj )
	{
		mWannaUpgradeCharacter				= false;
		
		return true;
	}
	
	private bool ConfirmUpgradeCharacter( System.Object obj )
	{
		DoUpgradeCharacter( true );
		
		return true;
	}

	/// <summary>
	/// Orders a gold top-up for the amount in obj; Convert.ToInt32 turns a null obj into 0.
	/// Returning false is the opposite of the cancel and confirm callbacks.
	/// </summary>
	private bool GotoMoneyPurchase( System.Object obj )
	{
		WalletManager.Instance().PurchaseOrderMoney( Convert.ToInt32( obj ) );
		
		return false;
	}
	
	/// <summary>
	/// Orders gems for the amount in obj; if that order is cancelled, CancelBuyCharacter clears the
	/// pending purchase.
	/// </summary>
	private bool GotoGemPurchase( System.Object obj )
	{
		WalletManager.Instance().PurchaseOrderByGem( Convert.ToInt32( obj ), null, CancelBuyCharacter );
		
		return false;
	}
	
	public override void OnButtonClick( UiButton button, int type )
	{
		// Only click type 0 is acted on; other types are ignored.
		if( type == 0 )
			DoButtonAction( button );
	}
	
	public void OnChangeWallet( int curValue )
	{

	}

	public void OnChangeGem( int curValue )
	{
		
	}
	
	public void OnExchangeGoldSuccess( int curValue )
	{
		// Resumes the waiting action with IsConfirm true, and a purchase takes priority over an
		// upgrade if both are flagged. Both paths re-check funds, so a balance that is still short
		// brings the top-up dialog back.
		if( mWannaBuyGoldCharacter || mWannaBuyGemCharacter )
			DoBuyCharacter( true );
		else if( mWannaUpgradeCharacter )
			DoUpgradeCharacter( true );
	}
	
	public void OnExchangeGoldFail()
	{
		// Clears all three flags so no later wallet event resumes an abandoned action.
		mWannaBuyGoldCharacter				= false;
		mWannaBuyGemCharacter				= false;
		mWannaUpgradeCharacter				= false;
	}	

	public override void Main(){}
}
