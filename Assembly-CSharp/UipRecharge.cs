/*
 * A recharge dialog with a background, a title, five recharge items and a cancel button. Showing
 * it refreshes bonus visibility, starts a fade-in and a scale popup both named "Show", and
 * registers for wallet notices; hiding it unregisters. A cancel or recharge click starts the
 * "Hide" animations, and AnimCallBack hides the page when the "Hide" animation reports back.
 */
using System;
using UnityEngine;

[Serializable]
public class UipRecharge : UiDialogIReadyGo, IWallet
{
    private readonly int MAX_RECHARGE_TYPE = 5;

    public UiBox mBg;

    public UiBox mTitle;

    public UiRecharge[] mRechargeItem;

    public UiButton mCancelBtn;

    public UipRecharge()
    {
        // Field initializers run before the constructor body, so the length is 5. The array starts
        // with empty slots, which must be filled before CreateChild and the loops below use them.
        mRechargeItem = new UiRecharge[MAX_RECHARGE_TYPE];
    }

    public override void CreateChild()
    {
        AddControl(mBg);
        AddControl(mTitle);
        AddControl(mRechargeItem);
        AddControl(mCancelBtn);
    }

    public override void Init()
    {
    }

    public override void OnShow()
    {
        RefreshBonus();
        UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
        animInfo.mDependsTime = false;
        // Registering here and unregistering in OnHide limit wallet callbacks to the time the
        // dialog is shown.
        WalletManager.Instance().RegisterNotify(this);
    }

    public override void OnHide()
    {
        WalletManager.Instance().UnRegisterNotify(this);
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type == 0)
        {
            if (mCancelBtn == button)
            {
                BeginHide();
                return;
            }
            // num is the index of the clicked item. Indexes 0 to 3 each send their own fixed
            // exchange id, and index 4 sends none but still closes the dialog.
            int num = 0;
            UiRecharge[] array = mRechargeItem;
            foreach (UiRecharge uiRecharge in array)
            {
                if (uiRecharge.mRechargeBtn == button)
                {
                    if (num == 0)
                    {
                        WalletManager.Instance().ExChangeGoldMeal(10002);
                    }
                    else if (num == 1)
                    {
                        WalletManager.Instance().ExChangeGoldMeal(10003);
                    }
                    else if (num == 2)
                    {
                        WalletManager.Instance().ExChangeGoldMeal(10004);
                    }
                    else if (num == 3)
                    {
                        WalletManager.Instance().ExChangeGoldMeal(10005);
                    }
                    BeginHide();
                    break;
                }
                num++;
            }
        }
    }

    public override void SetBonusIsShow(bool isShow)
    {
        UiRecharge[] array = mRechargeItem;
        foreach (UiRecharge visible in array)
        {
            visible.VisibleBonus(isShow);
        }
    }

    public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
    {
        // Only the Hide animation closes the page, and alpha is set back to 1 afterwards.
        if (animInfo.mAnimName == "Hide")
        {
            Hide();
            SetAlpha(1f);
        }
    }

    private void BeginHide()
    {
        UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
        animInfo.mDependsTime = false;
    }

    private void RefreshBonus()
    {
        // RefreshBonus always passes true, so bonuses are shown whenever the dialog opens or the
        // wallet changes.
        SetBonusIsShow(true);
    }

    public override void OnChangeWallet(int curValue)
    {
        RefreshBonus();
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

    public override void Main()
    {
    }
}
