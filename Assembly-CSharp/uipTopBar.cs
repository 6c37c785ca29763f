/*
 * Runs the top bar that shows coins, gems and owned cars against a fixed total, and swaps between
 * exit and back buttons. OnShow seeds the numbers from WalletManager and GarageManager and
 * registers for their change notices; OnHide unregisters, and the change callbacks then update
 * only what differs. Which of exit and back is visible follows the UI history count and is
 * refreshed on show and on each history push or pop. The settings button toggles the settings
 * page, or returns to it from about and help.
 */
using UnityEngine;


[System.Serializable]
public class UipTopBar : UiPageIReadyGo, IWallet,IOwnCar
{
    public UiBox                mMoneyBg = null;
    public UiBox                mDiamondBg = null;
    public UiBox                mCarCountBg = null;
    public UiBox                mDiamondLogo = null;
    public UiBox                mMoneyLogo = null;
    public UiBox                mCarCountLogo = null;
    public UiBox                mDecoration1 = null;


    public UiFloatNumber        mUserMoney = null;
    public UiFloatNumber        mUserDiamond = null;
    public UiNumber             mUserCarCount = null;
    public UiNumber             mTotalCarCount = null;

    public UiBoxButton          mGoBackBtn = null;
    public UiBoxButton          mExitBtn = null;
    public UiBoxButton          mAddDiamondBtn = null;
    public UiBoxButton          mAddMoneyBtn = null;
    public UiBoxButton          mSettingBtn = null;

    /// <summary>
    /// Not added in CreateChild and not read in any method here.
    /// </summary>
    public Texture2D[]          mGoBackTex = null;


    public override void CreateChild()    
    {
        AddControl(mMoneyBg);
        AddControl(mDiamondBg);
        AddControl(mCarCountBg);
        AddControl(mDiamondLogo);
        AddControl(mMoneyLogo);
        AddControl(mCarCountLogo);
        AddControl(mDecoration1);
        AddControl(mExitBtn);
        AddControl(mGoBackBtn);
        AddControl(mAddDiamondBtn);
        AddControl(mAddMoneyBtn);
        AddControl(mSettingBtn);
        AddControl(mUserDiamond);
        AddControl(mUserMoney);
        AddControl(mUserCarCount);
        AddControl(mTotalCarCount);
    }

    public override void Init()
    {
        // The total is fixed at 8 here and is not changed by any notice.
        mTotalCarCount.SetCurValue(8);

    }

    public override void OnPageHistoryPush()
    {
        RefreshTopButton();
    }

    public override void OnPageHistoryPop()
    {
        RefreshTopButton();
    }


    public override void OnButtonClick(UiButton button, int type)
    {
        if (type == (int)EUM_BtnClickType.LeftClick)
        {
            DoButtonAction(button);
        }
    }

    public override void OnShow()
    {
        // Wallet values are cast to int for the float-number controls, while the car count is set
        // directly as a current value.
        mUserMoney.SetTargetNum((int)WalletManager.Instance().GetCurrMoney());
        mUserDiamond.SetTargetNum((int)WalletManager.Instance().GetCurrentGem());
        mUserCarCount.SetCurValue(GarageManager.Instance().GetOwnCarCount());

        WalletManager.Instance().RegisterNotify(this);
        GarageManager.Instance().RegisterNotify(this);
        RefreshTopButton();

        // The career finish reminder is only sent when CareerManager reports one is needed.
        if (CareerManager.Instance().IsNeedRemindFinish())
        {
            CareerManager.Instance().RemindFirstFinish();
        }
    }

    public override void OnHide()
    {
        WalletManager.Instance().UnRegisterNotify(this);
        GarageManager.Instance().UnRegisterNotify(this);
    }

    void RefreshTopButton()
    {
        // Exactly one of the two buttons is visible: exit when the history is empty, back
        // otherwise.
        if (UiManager.Instance().GetHistoryCount() == 0)
        {
            mExitBtn.Show();
            mGoBackBtn.Hide();
        }
        else
        {
            mExitBtn.Hide();
            mGoBackBtn.Show();
        }
    
    }


    void DoButtonAction( UiButton button)
    {
        if (button == mGoBackBtn)
        {
            // Back first re-shows a previous page that exists but is hidden; otherwise it sends
            // "BACK", the same key the exit button sends.
            UiPage pPrePage = UiManager.Instance().GetPrePage();
            if (pPrePage && pPrePage.IsVisible()==false)
            {
                pPrePage.Show();
            }
            else
            {
                UiCommunicator.Instance().OnSystemKeyPress("BACK");
            }
        }
        else if (button == mExitBtn)
        {
            UiCommunicator.Instance().OnSystemKeyPress("BACK");
        }
        else if (button == mSettingBtn)
        {
            ShowSetting();
        }
        else if (button == mAddMoneyBtn)
        {
            WalletManager.Instance().PurchaseMoney();
        }
        else if (button == mAddDiamondBtn)
        {
            WalletManager.Instance().PurchaseGem();
        }

    }


    void ShowSetting()
    {
        // A null name means no page is showing, so settings opens after the home page. Showing
        // settings closes it and shows the previous page, about or help return to settings, and
        // any other page pushes settings after itself.
        string curPageName = UiManager.Instance().GetCurrentShowPageName();
        if (curPageName != null)
        {
            if (curPageName == "UipSetting")
            {
                UiManager.Instance().GetUiPage(typeof(UipSetting)).Hide();
                UiManager.Instance().ShowPrePage();
            }
            else if (curPageName == "UipAbout" || curPageName == "UipHelp")
            {
                UiManager.Instance().GetUiPage(curPageName).Hide();
                UiManager.Instance().GetUiPage(typeof(UipSetting)).Show();
            }
            else
            {
                UiManager.Instance().ShowNextPage(UiManager.Instance().GetUiPage(curPageName).GetType(), "UipSetting");
            }
        }
        else
        {
            UiManager.Instance().ShowNextPage(typeof(UipHome), "UipSetting");

        }
    }

    public override void OnChangeGem(int curValue)
    {
        // The passed value is ignored and the gem count is re-read from WalletManager; the target
        // is reset only when it differs, so repeated notices do not restart the number.
        if (WalletManager.Instance().GetCurrentGem() != mUserDiamond.GetTargetValue())
            mUserDiamond.SetTargetNum((int)WalletManager.Instance().GetCurrentGem());
    }

    public override void OnChangeCarCount(int curValue)
    {
        mUserCarCount.SetCurValue(curValue);
    }

    public override void OnExchangeGoldSuccess(int curValue)
    {
    }

    public override void OnExchangeGoldFail()
    {
    }


    /// <summary>
    /// Unlike the gem handler, this uses the passed value, compared with the current target cast to
    /// int.
    /// </summary>
    public override void OnChangeWallet(int curValue)
    {
        if (curValue != (int)mUserMoney.GetTargetValue())
            mUserMoney.SetTargetNum(curValue);
    }


    public override void Main()
    {

    }
}
