/*
 * Runs the home page that leads to the garage, driver, raid, stations, free-match and story pages,
 * along with gift, chest, achievement and mission buttons. OnShow registers with the player-info,
 * achievement and task managers, refreshes chest, raid tip and gift list, shows the selected car
 * when it is owned, sets the badge counts, and on a first game can start a tutorial talk. Clicks
 * reach DoButtonAction, which either opens another page by name after hiding this one or calls a
 * manager. Achievement and task callbacks keep the two badges current and may pop a reward screen.
 * Tutorial steps 13 and 19 point the tutorial mask at a named control, and the matching navigation
 * advances the step.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[Serializable]
public class UipHome : UiPageIReadyGo, IAchievement, ITask, IWallet, IPropertyUpdate, IOwnCar, ITutorial
{
    public UiBox mUiBg;
    
    public UiBox mBotBg1;
    
    public UiBox mBotBg2;
    
    public UiButton mGarageBtn;
    
    public UiButton mDriverBtn;
    
    public UiButton mRaidBtn;
    
    public UiButton mStationsBtn;
    
    public UiButton mFreeModeBtn;
    
    public UiButton mCareerBtn;
    
    public UiBox mAchievementMissionBg;
    
    public UiBox mAchievementCountBg;
    
    public UiBox mMissionCountBg;
    
    public UiButton mAchievementBtn;
    
    public UiLabel mAchievementCount;
    
    public UiButton mMissionBtn;
    
    public UiLabel mMissionCount;
    
    public UiButton mActiveBtn;
    
    public UiBox mChestBg;
    
    public UiButton mChest;
    
    public UiLabel mChestCount;
    
    public UiButton mNewPlayerGiftBtn;
    
    public UiButton mCarGiftBtn;
    
    public UiButton mHighCarGiftBtn;
    
    public UiButton mItemGiftBtn;
    
    public UiButton mChargeGiftBtn;
    
    public UiButton mPromoteBtn;
    
    public UiScrollList mGiftList;
    
    public UiBox mRaidBg;
    
    public UiLabel mRaidTip;
    
    public UiViewportBox mCarView;
    
    /// <summary>
    /// Reloaded on every OnShow; a null result stops OnShow early.
    /// </summary>
    private CraftData[] mCraftDataList;

    /// <summary>
    /// 0 is treated as no selected car.
    /// </summary>
    private int mSelecetCarId;

    /// <summary>
    /// Looked up from UiManager each time a talk step is shown.
    /// </summary>
    private UipTutorial mTalkTutorial;

    private bool mTestFalse;

    public UipHome()
    {
    }

    /// <summary>
    /// The gift buttons are not added here; ReFlashGiftList places them inside mGiftList.
    /// </summary>
    public override void CreateChild()
    {
        AddControl(mUiBg);
        AddControl(mBotBg1);
        AddControl(mBotBg2);
        AddControl(mCarView);
        AddControl(mGarageBtn);
        AddControl(mDriverBtn);
        AddControl(mStationsBtn);
        AddControl(mFreeModeBtn);
        AddControl(mRaidBtn);
        AddControl(mCareerBtn);
        AddControl(mAchievementMissionBg);
        AddControl(mAchievementCountBg);
        AddControl(mMissionCountBg);
        AddControl(mAchievementBtn);
        AddControl(mAchievementCount);
        AddControl(mMissionBtn);
        AddControl(mMissionCount);
        AddControl(mActiveBtn);
        AddControl(mRaidBg);
        AddControl(mRaidTip);
        AddControl(mChest);
        AddControl(mChestBg);
        AddControl(mChestCount);
        AddControl(mGiftList);
    }
    
    public override void Init()
    {
    }
    
    public override void OnChangeCarCount(int curValue)
    {
    }
    
    public override void OnButtonClick(UiButton button, int type)
    {
        // Only clicks of type 0 are acted on; other types are ignored.
        if (type == 0)
        {
            DoButtonAction(button);
        }
    }
    
    public override void OnShow()
    {
        Singleton<PopMessageManager>.Instance().PopGiftBag();
        PlayerInfoManager.Instance().RegisterNotify(this);
        AchievementManager.Instance().RegisterNotify(this);
        TaskManager.Instance().RegisterNotify(this);
        ReFlashChest();
        ReFlashRaidTip();
        ReFlashGiftList();
        // Both early returns below also skip the car view, the badge counts and the tutorial
        // check.
        mCraftDataList = Singleton<CraftDataManager>.Instance().GetAllData();
        if (mCraftDataList == null)
        {
            Debug.LogError("Missing CarData");
            return;
        }

        mSelecetCarId = GarageManager.Instance().GetSelectedCarId();
        if (mSelecetCarId == 0)
        {
            Debug.LogError("Missing SelectedCar");
            return;
        }

        // The 3D car view appears only for a car the player has bought.
        if (GarageManager.Instance().IsBuyCar(mSelecetCarId))
        {
            mCarView.Show();
            mCarView.ShowCraft(mSelecetCarId);
        }
        else
        {
            mCarView.Hide();
        }

        if (CareerManager.Instance().IsNeedRemindFinish())
        {
            CareerManager.Instance().RemindFirstFinish();
        }

        // The count is set as text even when it is 0, but the badge and its background are visible
        // only for a positive count; the callbacks below repeat this rule.
        int canAcceptCnt = (int)AchievementManager.Instance().GetCanAcceptCnt();
        mAchievementCount.SetText(canAcceptCnt.ToString());
        mAchievementCount.SetVisible(canAcceptCnt > 0);
        mAchievementCountBg.SetVisible(canAcceptCnt > 0);
        canAcceptCnt = (int)TaskManager.Instance().GetCanAcceptCnt();
        mMissionCount.SetText(canAcceptCnt.ToString());
        mMissionCount.SetVisible(canAcceptCnt > 0);
        mMissionCountBg.SetVisible(canAcceptCnt > 0);
        // On a first game the page listens for tutorial actions, and at step 12 it shows talk
        // message 1176 with 13 as the next step, the step OnTutorialAction answers by pointing at
        // the CarShop control.
        if (PlayerInfoManager.Instance().GetIsFirstInGame())
        {
            TutorialMaskManager.Instance().RegisterNotify(this);
            if (12 == TutorialMaskManager.Instance().GetCurrStep())
            {
                mTalkTutorial = Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial)) as UipTutorial;
                var msg = GameMessageManager.Instance().GetString(1176);
                mTalkTutorial.SetupPage(msg, 13);
            }
        }
    }
    
    public override void OnHide()
    {
        PlayerInfoManager.Instance().UnRegisterNotify(this);
        WalletManager.Instance().UnRegisterNotify(this);
        GarageManager.Instance().UnRegisterNotify(this);
        AchievementManager.Instance().UnRegisterNotify(this);
        TaskManager.Instance().UnRegisterNotify(this);
        // The gift list is emptied and the car view released here; OnShow rebuilds the list and
        // shows the car again.
        mGiftList.DelAllControl();
        mCarView.Release();
    }
    
    public override void ReFlashGiftList()
    {
        // Cleared first so repeated refreshes never add a button twice.
        mGiftList.DelAllControl();
        // The new-player gift needs both conditions: not a first game and the spring bag
        // available.
        if (!PlayerInfoManager.Instance().GetIsFirstInGame())
        {
            if (PlayerInfoManager.Instance().IsSpringBag())
            {
                mGiftList.AddControl(mNewPlayerGiftBtn);
            }
        }

        if (PlayerInfoManager.Instance().IsHighCarBag())
        {
            mGiftList.AddControl(mCarGiftBtn);
        }

        if (PlayerInfoManager.Instance().IsItemBag())
        {
            mGiftList.AddControl(mItemGiftBtn);
        }

        if (PlayerInfoManager.Instance().IsHighCarBag2())
        {
            mGiftList.AddControl(mHighCarGiftBtn);
        }

        // The charge and promote buttons are always added, after any gift buttons; with only the
        // item bag available the list is item, charge, promote.
        mGiftList.AddControl(mChargeGiftBtn);
        mGiftList.AddControl(mPromoteBtn);
        // Resizes the list's content area after all buttons are in place.
        mGiftList.AutoCaclContainRect();
    }
    
    public override void ReFlashChest()
    {
        // With a count of 0 the text is still set but the badge and its background are hidden.
        int count = (int)PlayerInfoManager.Instance().GetChestCount();
        mChestCount.SetText(count.ToString());
        mChestBg.SetVisible(count > 0);
        mChestCount.SetVisible(count > 0);
    }
    
    public override void ReFlashRaidTip()
    {
        // The raid tip and its background share the same visibility.
        mRaidBg.SetVisible(HomeManager.Instance().IsShowRaidTip());
        mRaidTip.SetVisible(HomeManager.Instance().IsShowRaidTip());
    }
    
    public override void OnChangeProperty(int propType, int count)
    {
        switch (propType)
        {
            // Property type 5 updates only the chest count text; badge visibility changes only
            // through ReFlashChest.
            case 5:
                mChestCount.SetText(count.ToString());
                break;
            default:
                break;
        }
    }
    
    protected override void Tick(float deltaTime)
    {
    }
    
    private void DoButtonAction(UiButton button)
    {
        // The first matching button wins; a button matching none does nothing.
        if (RuntimeServices.EqualityOperator(button, mGarageBtn))
        {
            ShowGarage();
        }
        else if (RuntimeServices.EqualityOperator(button, mDriverBtn))
        {
            ShowCharacter();
        }
        else if (RuntimeServices.EqualityOperator(button, mRaidBtn))
        {
            ShowRaid();
        }
        else if (RuntimeServices.EqualityOperator(button, mStationsBtn))
        {
            ShowStations();
        }
        else if (RuntimeServices.EqualityOperator(button, mFreeModeBtn))
        {
            ShowFreeMode();
        }
        else if (RuntimeServices.EqualityOperator(button, mCareerBtn))
        {
            openStoryMenu();
        }
        else if (RuntimeServices.EqualityOperator(button, mChest))
        {
            ChestManager.Instance().ShowChestPage();
        }
        else if (RuntimeServices.EqualityOperator(button, mNewPlayerGiftBtn))
        {
            PlayerInfoManager.Instance().ShowSBInGarage();
        }
        else if (RuntimeServices.EqualityOperator(button, mCarGiftBtn))
        {
            // The bag is checked again at click time, so a click after the bag is gone does
            // nothing.
            if (PlayerInfoManager.Instance().IsHighCarBag())
            {
                // When IsNoConfirm is true for 20003 the order is placed directly; otherwise the
                // car bag page is shown.
                if (CheatManager.Instance().IsNoConfirm(20003))
                {
                    PlayerInfoManager.Instance().OrderCarBag(false);
                }
                else
                {
                    PlayerInfoManager.Instance().ShowCarPage();
                }
            }
        }
        else if (RuntimeServices.EqualityOperator(button, mHighCarGiftBtn))
        {
            if (PlayerInfoManager.Instance().IsHighCarBag2())
            {
                if (CheatManager.Instance().IsNoConfirm(20004))
                {
                    PlayerInfoManager.Instance().OrderHighCarBag(false);
                }
                else
                {
                    PlayerInfoManager.Instance().ShowHighCarPage();
                }
            }
        }
        else if (RuntimeServices.EqualityOperator(button, mItemGiftBtn))
        {
            if (PlayerInfoManager.Instance().IsItemBag())
            {
                // The item bag returns after a direct order; otherwise the player gets the
                // item-bag reminder.
                if (CheatManager.Instance().IsNoConfirm(20002))
                {
                    PlayerInfoManager.Instance().OrderItemBag(false);
                    return;
                }

                PlayerInfoManager.Instance().RemindItemBag();
            }
        }
        else if (RuntimeServices.EqualityOperator(button, mChargeGiftBtn))
        {
            PurchaseManager.Instance().ShowPrivilege();
        }
        else if (RuntimeServices.EqualityOperator(button, mPromoteBtn))
        {
            GamePusherManager.Instance().GameShowPushUnit();
        }
        else if (RuntimeServices.EqualityOperator(button, mAchievementBtn))
        {
            var page = Singleton<UiManager>.Instance().GetUiPage(typeof(UipAchievement)) as UipAchievement;
            // A failed lookup or cast leaves page null, and the check skips ShowModal.
            if (page)
            {
                page.ShowModal();
            }
        }
        else if (RuntimeServices.EqualityOperator(button, mMissionBtn))
        {
            var page = Singleton<UiManager>.Instance().GetUiPage(typeof(UipTask)) as UipTask;
            if (page)
            {
                page.ShowModal();
            }
        }
        else if (RuntimeServices.EqualityOperator(button, mActiveBtn))
        {
            SystemCaller.Instance().ShowActive();
        }
    }
    
    private void openStoryMenu()
    {
        // The page hides itself before asking UiManager for the next page, which gets this page's
        // type and the target page name.
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(UnityRuntimeServices.GetTypeOf(this), "UipStroy");
        // At tutorial step 19 with the mask visible, the mask's guest control is cleared, the mask
        // is hidden and the tutorial moves on to step 20.
        if (PlayerInfoManager.Instance().GetIsFirstInGame() && TutorialMaskManager
            .Instance().GetUipTutorialMask().IsVisible() && TutorialMaskManager
            .Instance().GetCurrStep() == 19)
        {
            TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
            TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
            TutorialMaskManager.Instance().GoOnTutorial(20);
        }
    }
    
    public override void ShowGarage()
    {
        // Forwards a null message to the overload.
        ShowGarage((string)null);
    }
    
    public override void ShowGarage(string msg)
    {
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(UnityRuntimeServices.GetTypeOf(this), "UipCarShop");
        // At tutorial step 13 with the mask visible, the mask is cleared and hidden and the
        // tutorial moves on to step 14.
        if (PlayerInfoManager.Instance().GetIsFirstInGame() && TutorialMaskManager
            .Instance().GetUipTutorialMask().IsVisible() && TutorialMaskManager
            .Instance().GetCurrStep() == 13)
        {
            TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
            TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
            TutorialMaskManager.Instance().GoOnTutorial(14);
        }
    }
    
    public override void ShowRaid()
    {
        // The raid tip flag in HomeManager is cleared before leaving for the raid page.
        HomeManager.Instance().SetShowRaidTip(false);
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(UnityRuntimeServices.GetTypeOf(this), "UipRaid");
    }
    
    public override void ShowCharacter()
    {
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(UnityRuntimeServices.GetTypeOf(this), "UipCharacter");
    }
    
    public override void ShowStations()
    {
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(UnityRuntimeServices.GetTypeOf(this), "UipStations");
    }
    
    public override void ShowFreeMode()
    {
        Hide();
        Singleton<UiManager>.Instance().ShowNextPage(UnityRuntimeServices.GetTypeOf(this), "UipFreeMatch");
    }
    
    private void HideAllBotButton()
    {
    }
    
    private void HideAllPage(UiPage page)
    {
    }
    
    protected override void OnPageDestroy()
    {
        // Destroy here, while OnHide only releases the car view.
        mCarView.Destroy();
    }
    
    public override void OnChangeWallet(int curValue)
    {
    }
    
    public override void OnChangeGem(int curValue)
    {
    }
    
    public override void OnExchangeGoldSuccess(int curValue)
    {
    }
    
    public override void OnExchangeGoldFail()
    {
    }
    
    public override void OnAchieveFinished(uint id)
    {
        int canAcceptCnt = (int)AchievementManager.Instance().GetCanAcceptCnt();
        mAchievementCount.SetText(canAcceptCnt.ToString());
        mAchievementCount.SetVisible(canAcceptCnt > 0);
        mAchievementCountBg.SetVisible(canAcceptCnt > 0);
        // A finished achievement can pop a reward screen, while an accepted one only updates the
        // badge.
        CheckAutoShowUI();
    }
    
    public override void OnAchieveAccepted(uint id)
    {
        int canAcceptCnt = (int)AchievementManager.Instance().GetCanAcceptCnt();
        mAchievementCount.SetText(canAcceptCnt.ToString());
        mAchievementCount.SetVisible(canAcceptCnt > 0);
        mAchievementCountBg.SetVisible(canAcceptCnt > 0);
    }
    
    public override void OnTaskFinished(uint id)
    {
        int canAcceptCnt = (int)TaskManager.Instance().GetCanAcceptCnt();
        mMissionCount.SetText(canAcceptCnt.ToString());
        mMissionCount.SetVisible(canAcceptCnt > 0);
        mMissionCountBg.SetVisible(canAcceptCnt > 0);
        // A finished task can pop a reward screen, while an accepted one only updates the badge.
        CheckAutoShowUI();
    }
    
    public override void OnTaskAccepted(uint id)
    {
        int canAcceptCnt = (int)TaskManager.Instance().GetCanAcceptCnt();
        mMissionCount.SetText(canAcceptCnt.ToString());
        mMissionCount.SetVisible(canAcceptCnt > 0);
        mMissionCountBg.SetVisible(canAcceptCnt > 0);
    }
    
    public override void OnTaskOverDue()
    {
        // Sets the mission badge to zero and hides it without asking TaskManager.
        mMissionCount.SetText("0");
        mMissionCount.SetVisible(false);
        mMissionCountBg.SetVisible(false);
    }
    
    public override void OnTutorialAction(int step)
    {
        // Tutorial actions are handled only on a first game.
        if (PlayerInfoManager.Instance().GetIsFirstInGame())
        {
            var talkMsg = string.Empty;
            //步骤是沟通车库按钮
            if (13 == step)
            {
                // The mask lets the named control through, points its arrow at it, recomputes its
                // shape and shows it; step 19 does the same for GotoStroy.
                TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("CarShop"));
                TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("CarShop"));
                TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
                TutorialMaskManager.Instance().GetUipTutorialMask().Show();
            }
            else if (18 == step)
            {
                mTalkTutorial = Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial)) as UipTutorial;
                talkMsg = GameMessageManager.Instance().GetString(1179);
                mTalkTutorial.SetupPage(talkMsg, 19);
            }
            else if (19 == step)
            {
                TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("GotoStroy"));
                TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("GotoStroy"));
                TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
                TutorialMaskManager.Instance().GetUipTutorialMask().Show();
            }
        }
    }

    public override void CheckAutoShowUI()
    {
        // An achievement popup takes priority; the task popup is shown only when no achievement
        // popup is due.
        if (AchievementManager.Instance().CheckIFPopAchivUI())
        {
            AchievementManager.Instance().PopAchivUI();
        }
        else if (TaskManager.Instance().CheckIFPopTaskUI())
        {
            TaskManager.Instance().PopTaskUI();
        }
    }
    
    public override void Main()
    {
    }
}
