/*
 * Runs the pre-race screen: when shown, it takes the pending challenge data from RaceReadyManager
 * and fills in the title, the current and recommended performance, the driver's skill text, prop
 * counts and prop prices, and it shows the selected car in a viewport. While visible, it registers
 * with the player-info, wallet, raid, task and achievement managers, and with the tutorial mask
 * during first play; OnHide reverses those registrations and passes the challenge's career child
 * data back to the quick-match or career manager. Released buttons go through DoButtonAction to
 * buy props, open the car shop or driver page, or start the race by challenge type. Tutorial steps
 * 24 to 27 lead a first-time player to the start button.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class UipRaceReady : UiPageIReadyGo, IAchievement, IRaidMatch, IRanker, ITask, IWallet, IPropertyUpdate, ITutorial
{
    public UiBox mBackground;
    public UiBox mShopBg;
    public UiBox mTitleBg;
	public UiLabel mTitle;
	public UiBox mDriverBg;
	public UiLabel[] mDriverName;
	public UiLabel[] mDriverAttrValue;
	public UiButton mGotoDriverBtn;
	public UiBoxButton mCarShopBtn;
	public UiBoxButton mGoOnBtn;
	public UiButton mAccPropBtn;
    public UiButton mAttackPropBtn;
    public UiButton mShadowPropBtn;
    public UiButton mShieldPropBtn;
    public UiLabel mAccUpgradePrice;
    public UiLabel mAttackUpgradePrice;
    public UiLabel mShadowUpgradePrice;
    public UiLabel mShieldUpgradePrice;
    public UiNumber mAccPropCount;
    public UiNumber mAttackPropCount;
    public UiNumber mShadowPropCount;
    public UiNumber mShieldPropCount;
    public UiViewportBox mCarView;
    public UiBox mPerformanceBg;
    public UiNumber mCurrPerformance;
    public UiNumber mRecPerformance;

    /// <summary>
    /// Prop type whose purchase is pending until a gold exchange succeeds; 0 means none. Set by the
    /// prop-select methods, consumed by OnExchangeGoldSuccess, cleared on exchange failure and in
    /// OnHide.
    /// </summary>
    private int mWannaBuyItemId=0;
	private UipTutorial mTalkTutorial;
	/// <summary>
	/// Challenge being prepared, read from RaceReadyManager on each OnShow; may be null, which
	/// blanks the title and makes StartNewMatch refuse to start.
	/// </summary>
	private ChanllengeData mCD = null;
    /// <summary>
    /// Driver background used when CharacterManager has no current character.
    /// </summary>
    public UnityEngine.Texture2D mUnkonwDriverBg;

	/// <summary>
	/// Registers each serialized control with the page; the two label arrays are added whole.
	/// </summary>
	public override void CreateChild()
    {
		AddControl(mBackground);
        AddControl(mShopBg);
        AddControl(mTitleBg);
		AddControl(mCarView);
        AddControl(mTitle);
		AddControl(mDriverBg);
		AddControl(mDriverName);
		AddControl(mDriverAttrValue);
		AddControl(mGotoDriverBtn);
		AddControl(mCarShopBtn);
		AddControl(mGoOnBtn);
		AddControl(mAccPropBtn);
        AddControl(mAttackPropBtn);
		AddControl(mShadowPropBtn);
        AddControl(mShieldPropBtn);
        AddControl(mAccUpgradePrice);
        AddControl(mAttackUpgradePrice);
        AddControl(mShadowUpgradePrice);
        AddControl(mShieldUpgradePrice);
        AddControl(mAccPropCount);
        AddControl(mAttackPropCount);
        AddControl(mShadowPropCount);
        AddControl(mShieldPropCount);
        AddControl(mPerformanceBg);
        AddControl(mCurrPerformance);
        AddControl(mRecPerformance);
    }

	public override void Init()
	{
	}

	public override void OnShow()
	{
        // Must run first, because the title, recommended score and StartNewMatch all read mCD.
        SetChanllengeData(Singleton<RaceReadyManager>.Instance().GetChanllengeData());
        ReFlashItemPrice();
        ReFlashDriverInfo();
        // Tutorial-mask registration depends on the first-in-game flag at show time; OnHide checks
        // the same flag before unregistering.
        if (PlayerInfoManager.Instance().GetIsFirstInGame()) TutorialMaskManager.Instance().RegisterNotify(this);
        PlayerInfoManager.Instance().RegisterNotify(this);
        WalletManager.Instance().RegisterNotify(this);
        ReFlashPropNum();
        RaidManager.Instance().RegisterNotify(this);
        TaskManager.Instance().RegisterNotify(this);
        AchievementManager.Instance().RegisterNotify(this);

        if (mCD != null)
        {
            CareerChildData ccd = mCD.ccd;

            if(mCD.mType == (int)ChanllengeType.SkyBoard)
                this.mTitle.SetText("黄金夺宝赛  10倍金币");
            else
            {
                // A challenge with no career child data still shows the page, only with an empty
                // title and an unchanged recommended score.
                if (ccd != null)
                {
                    // The title is built as level-stage, then mode name and map description. For
                    // example, mCareerLevel 3 and mChildId 0 give "3-1", because the child id is
                    // shown 1-based.
                    String level = ccd.mCareerLevel.ToString();
                    String id = (ccd.mChildId + 1).ToString();
                    String type = QuickMatchManager.Instance().GetModeName(ccd.mMatchType);
                    String info = ccd.mMapDesc;

                    this.mTitle.SetText(level + "-" + id + "  " + type + "  " + info);

                    this.mRecPerformance.SetCurValue(ccd.mRecommandScores);
                }
                else
                {
                    this.mTitle.SetText(string.Empty);
                }
            }
        }
        else
        {
            mTitle.SetText(string.Empty);
        }

        ReFlashPerformance();
		// The car view created here is released in OnHide and destroyed in OnPageDestroy.
		mCarView.ShowCraft(GarageManager.Instance().GetSelectedCarId());
    }
    /// <summary>
    /// All four prop upgrades share one price of 200000. When CanFristPurchase returns false it
    /// becomes (int)(200000 * 0.8) = 160000; otherwise it stays at 200000. It is re-run on every
    /// wallet or gem change.
    /// </summary>
    private void ReFlashItemPrice()
    {
        int price = 200000;
        if(!WalletManager.Instance().CanFristPurchase())
            price = (int)(price * 0.8f);
        mAccUpgradePrice.SetText(price.ToString());
        mAttackUpgradePrice.SetText(price.ToString());
        mShadowUpgradePrice.SetText(price.ToString());
        mShieldUpgradePrice.SetText(price.ToString());
    }

    private void ReFlashPerformance()
    {
        int curScores = GarageManager.Instance().GetCarCurrPerformance(GarageManager.Instance().GetSelectedCarId());
        this.mCurrPerformance.SetCurValue(curScores);
    }

    private void SetChanllengeData(ChanllengeData cd)
    {
        mCD = cd;
    }

    /// <summary>
    /// Mirrors the registrations made in OnShow, so a hidden page gets no manager callbacks.
    /// </summary>
    public override void OnHide()
    {
        if (PlayerInfoManager.Instance().GetIsFirstInGame()) TutorialMaskManager.Instance().UnRegisterNotify(this);
        PlayerInfoManager.Instance().UnRegisterNotify(this);
        WalletManager.Instance().UnRegisterNotify(this);
	    RaidManager.Instance().UnRegisterNotify(this);
        TaskManager.Instance().UnRegisterNotify(this);
	    AchievementManager.Instance().UnRegisterNotify(this);
        mCarView.Release();
        // Drops any pending purchase so a gold exchange finishing after the page closes buys
        // nothing.
        mWannaBuyItemId = 0;
        if (mCD != null)
        {
            int type = mCD.mType;
            // The raw type codes 1 and 0 pick which manager remembers the last career child data.
            if (type == 1)
            {
                QuickMatchManager.Instance().SetLastCareerChildData(mCD.ccd);
            }
            if (type == 0)
            {
                CareerManager.Instance().SetLastCareerChildData(mCD.ccd);
            }
        }
    }

    protected override void OnPageDestroy()
    {
        mCarView.Destroy();
    }

    /// <summary>
    /// Shows the current character's head picture and writes one attribute label per skill, in
    /// mSkillList order, with the skill's current ratio composed into its description. With no
    /// character, it shows mUnkonwDriverBg and blanks every attribute label.
    /// </summary>
    public override void ReFlashDriverInfo()
    {
		Character curChar = CharacterManager.Instance().GetCurCharacter();

		if (curChar != null)
        {
			mDriverBg.SetTexture(ObjectLoader.LoadTexture2D(curChar.GetHeadPicPath()));

			bool isMaxLv = curChar.ReachMaxLevel();
			
			int index = 0;
			foreach(CharacterSkill curSkill in curChar.mSkillList)
			{
				string desc = curSkill.GetSkillDesc();
				mDriverAttrValue[index].SetText(StringEx.ComposeString(desc,new float[]{curSkill.GetCurRatio()}));
				index++;
			}
        }
        else
        {
			mDriverBg.SetTexture(mUnkonwDriverBg);

			int count = mDriverAttrValue.Length;
			for (int i = 0; i < count; i++)
			{
				mDriverAttrValue[i].SetText(string.Empty);
			}
        }
    }
    
    /// <summary>
    /// Tutorial chain, acting only while the first-in-game flag is set: step 24 shows message 1198
    /// and points to 25, step 25 shows 1199 and points to 26, step 26 highlights the "StartMatch"
    /// control through the mask, and step 27, reached via StartNewMatch, clears the first-in-game
    /// flag.
    /// </summary>
    public override void OnTutorialAction(int step)
    {
        if (PlayerInfoManager.Instance().GetIsFirstInGame())
        {
            string text = string.Empty;
            if(ZXTutorialStep.TutorialStep_24 == step)
            {
                mTalkTutorial = (UipTutorial)(Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial)));
                text = GameMessageManager.Instance().GetString(1198);
				mTalkTutorial.SetupPage(text, ZXTutorialStep.TutorialStep_25);
            }
            else if (ZXTutorialStep.TutorialStep_25 == step)
            {
                mTalkTutorial = (UipTutorial)(Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial)));
                text = GameMessageManager.Instance().GetString(1199);
				mTalkTutorial.SetupPage(text, ZXTutorialStep.TutorialStep_26);
            }
            else if (ZXTutorialStep.TutorialStep_26 == step)
            {
                // The start control is added as a guest control and targeted by the arrow before
                // the mask is refreshed and shown, so the player can tap only that button.
                TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("StartMatch"));
                TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("StartMatch"));
                TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
                TutorialMaskManager.Instance().GetUipTutorialMask().Show();
            }
            else if (ZXTutorialStep.TutorialStep_27 == step)
            {
                PlayerInfoManager.Instance().SetIsFirstInGame(false, true);
            }
        }
    }

    /// <summary>
    /// Reads all four prop counts from PlayerInfoManager on show; OnChangeProperty keeps them
    /// current afterwards.
    /// </summary>
    private void ReFlashPropNum()
    {
        int count = PlayerInfoManager.Instance().GetPropCount((int)PropType.E_PROPTYPE_ACC);
        mAccPropCount.SetCurValue(count);
        
        count = PlayerInfoManager.Instance().GetPropCount((int)PropType.E_PROPTYPE_ATTACK);
        mAttackPropCount.SetCurValue(count);

        count = PlayerInfoManager.Instance().GetPropCount((int)PropType.E_PROPTYPE_SHADOW);
        mShadowPropCount.SetCurValue(count);

        count = PlayerInfoManager.Instance().GetPropCount((int)PropType.E_PROPTYPE_SHIELD);
        mShieldPropCount.SetCurValue(count);
    }
    
    /// <summary>
    /// Updates only the counter for the changed prop type; any other type is ignored.
    /// </summary>
    public override void OnChangeProperty(int propType, int count)
    {
        PropType pt=(PropType)propType;
        switch(pt)
        {
        case PropType.E_PROPTYPE_ACC:
            mAccPropCount.SetCurValue(count);
            break;
        case PropType.E_PROPTYPE_ATTACK:
            mAttackPropCount.SetCurValue(count);
            break;
        case PropType.E_PROPTYPE_SHADOW:
            mShadowPropCount.SetCurValue(count);
            break;
        case PropType.E_PROPTYPE_SHIELD:
            mShieldPropCount.SetCurValue(count);
            break;
        
        }
    }
    
    /// <summary>
    /// Compares by reference against the serialized buttons; an unmatched control does nothing, and
    /// the result is false in every case.
    /// </summary>
    private bool DoButtonAction(UiControl button)
    {
		if (button == mAccPropBtn)
        {
            SelectAccProp();
        }
        else if(button == mAttackPropBtn)
        {
            SelectAttackProp();
        }
		else if (button == mShadowPropBtn)
        {
            SelectShadowProp();
        }
        else if(button == mShieldPropBtn)
        {
            SelectShieldProp();
        }
        else if(button == mCarShopBtn)
        {
            GoCarShop();
        }
        else if(button == mGoOnBtn)
        {
            StartNewMatch();
        }
		else if(button == mGotoDriverBtn)
		{
			GoDriverPage();
		}
        return false;
    }

    private void doItemGiftAction()
    {
        if (PlayerInfoManager.Instance().IsItemBag())
        {         
            if (CheatManager.Instance().IsNoConfirm(10002))  
                PlayerInfoManager.Instance().OrderItemBag(false);            
            else
                PlayerInfoManager.Instance().RemindItemBag();          
        }

    }

    /// <summary>
    /// When PopBuyProp returns false, remembers the acceleration prop so OnExchangeGoldSuccess can
    /// retry the purchase.
    /// </summary>
    private void SelectAccProp()
    {
        if(PlayerInfoManager.Instance().PopBuyProp((int)PropType.E_PROPTYPE_ACC) == true)
        {
        }
        else
        {
            mWannaBuyItemId = (int)PropType.E_PROPTYPE_ACC;
        }
    }

    private void SelectAttackProp()
    {
        if(PlayerInfoManager.Instance().PopBuyProp((int)PropType.E_PROPTYPE_ATTACK) == true)
        {
        }
        else
        {
            mWannaBuyItemId = (int)PropType.E_PROPTYPE_ATTACK;
        }
    }
    
	private void SelectShadowProp()
    {
        if(PlayerInfoManager.Instance().PopBuyProp((int)PropType.E_PROPTYPE_SHADOW) == true)
        {
            mWannaBuyItemId = (int)PropType.E_PROPTYPE_SHADOW;
        }
    }
    
    private void SelectShieldProp()
    {
        if(PlayerInfoManager.Instance().PopBuyProp((int)PropType.E_PROPTYPE_SHIELD) == true)
        {
            mWannaBuyItemId = (int)PropType.E_PROPTYPE_SHIELD;
        }
    }

    private void SelectMoneyProp()
    {
        WalletManager.Instance().PurchaseMoney();
    }

    /// <summary>
    /// Hides this page before asking UiManager to show the car shop, passing this page's type to
    /// ShowNextPage.
    /// </summary>
    private void GoCarShop()
    {
		Hide();
        Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipCarShop");
    }

	private void GoDriverPage()
	{
		Hide();
		Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipCharacter");
	}

    private void HideAllSelectButton()
    {
        if(mAccPropBtn!=null)
            mAccPropBtn.SetTextureNormal(null);
        if(mAttackPropBtn!=null)
            mAttackPropBtn.SetTextureNormal(null);
        if(mShadowPropBtn!=null)
            mShadowPropBtn.SetTextureNormal(null);
        if(mShieldPropBtn!=null)
            mShieldPropBtn.SetTextureNormal(null);
    }

	/// <summary>
	/// Without challenge data, the method logs and returns before touching the tutorial, so step 27
	/// is not reached.
	/// </summary>
	private void StartNewMatch()
    {
        if (mCD == null)
        {
            DebugLog.Error("Missing ChanllengeData!!!!");
            return;
        }
        // Closes the tutorial mask and moves the tutorial to step 27, which clears the
        // first-in-game flag in OnTutorialAction.
        if (PlayerInfoManager.Instance().GetIsFirstInGame())
        {
            TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
            TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
            TutorialMaskManager.Instance().GoOnTutorial(27);
        }

        // A car that is not owned blocks the race; the alert's OK button calls GoToCarShop.
        if (!GarageManager.Instance().IsSelectedCarBuy())
        {
            CallSysDialog dialog = new CallSysDialog();
            dialog.mTitle = GameMessageManager.Instance().GetString(1132);
            dialog.mOKText = GameMessageManager.Instance().GetString(1020);
            dialog.mText = GameMessageManager.Instance().GetString(1159);
            dialog.mOKCallBack = GoToCarShop;
            SystemCaller.Instance().CreateAlertDialog(dialog);
        }
        else
        {
            int type = mCD.mType;
            // Quick, Career and OneShot starts record UipRaceReady as the main menu's page to
            // open. SkyBoard only sends a raid start request, and the actual start happens in
            // UpdateRaidState.
            if (type == (int)ChanllengeType.Quick)
            {
                QuickMatchManager.Instance().QuickBegin(mCD);
                Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipRaceReady));
            }
            if (type == (int)ChanllengeType.Career)
            {
                CareerManager.Instance().CareerBegin(mCD);
                Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipRaceReady));
            }
            if (type == (int)ChanllengeType.SkyBoard)
            {
                RaidManager.Instance().PageRequestStartRaid();
            }
            if (type == (int)ChanllengeType.OneShot)
            {
                Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipRaceReady));
                PlayerRankerManager.Instance().BeginMatch();
            }
        }
    }

    /// <summary>
    /// Same steps as GoCarShop, but with the object-taking, bool-returning signature that
    /// CallSysDialog.mOKCallBack is assigned here.
    /// </summary>
    private bool GoToCarShop(object obj)
    {
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipCarShop");
        return true;
    }
	
	public override void OnButtonClick(UiButton button,int type)
    {
		
    }
    
    /// <summary>
    /// Only releases with type 0 trigger a button action; OnButtonClick does nothing.
    /// </summary>
    public override void OnButtonUp(UiButton button,int type)
    {
        if(type==0)
            DoButtonAction(button);
    }

    
    public override void OnChangeWallet(int curValue)
    {
        ReFlashItemPrice();
    }

    public override void OnChangeGem(int curValue)
    {
        ReFlashItemPrice();
    }

    /// <summary>
    /// Retries the pending prop purchase once gold has been exchanged, then clears it whether or
    /// not one was pending.
    /// </summary>
    public override void OnExchangeGoldSuccess(int curValue)
    {
        if(mWannaBuyItemId!=0)
            PlayerInfoManager.Instance().PopBuyProp(mWannaBuyItemId);
        mWannaBuyItemId = 0;
    }

    public override void OnExchangeGoldFail()
    {
        mWannaBuyItemId = 0;
    }


	public override void UpdateRanker(G2C_TopList lisr)
	{

    }

    public override void UpdateWinnerList(G2C_WinnerList lisr)
    {

    }

    /// <summary>
    /// Opens the chest page only when PlayerRankerManager reports IsGetCode.
    /// </summary>
    public override void GetIMSI(String str)
    {
        
        if(PlayerRankerManager.Instance().IsGetCode())
            ChestManager.Instance().ShowChestPage();

    }

	/// <summary>
	/// Only message code 1008 is handled. For a SkyBoard challenge on a visible page, it turns off
	/// the raid tip, pops back to the previous page, starts gold mode with mCD and makes UipRaid
	/// the page to reopen.
	/// </summary>
	public override void UpdateRaidState(G2C_GetRaidInfo info, uint msgCode)
	{
		switch(msgCode)
		{
		case 1008:
            if(mCD.mType == (int)ChanllengeType.SkyBoard && IsVisible())
            {
                HomeManager.Instance().SetShowRaidTip(false);
				Singleton<UiManager>.Instance().PopPrePage();
                Singleton<GoldModeManager>.Instance().ChallengeGoldMode(mCD);
			    Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetOpenPage(typeof(UipRaid));
            }
			break;
		}
	}

    public override void UpdateRankScore(int result)
    {

    }

    public override void OnCountDownFinished()
    {
    }
    public override void OnAchieveFinished(uint id)
    {
        CheckAutoShowUI();
    }
    public override void OnAchieveAccepted(uint id)
    {
    }

    public override void OnTaskFinished(uint id)
    {
        CheckAutoShowUI();
    }
    public override void OnTaskAccepted(uint id)
    {
    }
    public override void OnTaskOverDue()
    {
    }
    /// <summary>
    /// At most one popup per call, and the achievement popup takes precedence over the task popup.
    /// </summary>
    public override void CheckAutoShowUI()
    {
        if (AchievementManager.Instance().CheckIFPopAchivUI())
            AchievementManager.Instance().PopAchivUI();
        else if (TaskManager.Instance().CheckIFPopTaskUI())
            TaskManager.Instance().PopTaskUI();
    }
    public override void Main()
    {
    }

    public override void UpdateRankerText(G2C_GetRankInfo info)
    {
    }
}
