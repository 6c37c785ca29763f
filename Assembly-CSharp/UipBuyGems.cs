/*
 * Gem purchase dialog that lays out up to six purchase items cloned from a template, one per valid
 * gem config, in rows of three. Each item stores its config's IAP code as user data. Clicking an
 * item sends that code to WalletManager.PurchaseOrderGem and starts the Hide animations, whose
 * callback hides the page. While shown, the dialog is registered with WalletManager, so gem
 * changes refresh whether each item's discount count is visible, which follows CanFristPurchase.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang.Runtime;



[Serializable]
public class UipBuyGems : UiDialogIReadyGo, IWallet
{
    private readonly int ITEM_MAX ;
    private readonly int GEM_CODE_MAX ;

    public UiBox mBg;
    public UiBox mTitle;
    public UiBuyGem mBuyGemItem;
    public UiButton mCancelBtn;
    public UiBoxButton mPrivilegeBtn;

    /// <summary>
    /// Built in CreateChild and left in reversed order; OnButtonClick and SetBonusIsShow iterate
    /// it, so CreateChild has to run before them.
    /// </summary>
    public List<UiBuyGem> mBuyGemItemList;
    public int mLineCount;

    public UipBuyGems()
    {
        // ITEM_MAX of 6 with mLineCount of 3 limits the layout to two rows.
        ITEM_MAX = 6;
        GEM_CODE_MAX = 10005;
        mLineCount = 3;
    }

    public override void CreateChild()
    {
        AddControl(mBg);
        AddControl(mTitle);
        AddControl(mCancelBtn);
        AddControl(mPrivilegeBtn);

        int posX = 0;
        int posY = 0;
        List<GemCfg> gemList = GemCfgManager.Instance().GetValidCfgList();
        mBuyGemItemList = new List<UiBuyGem>();
        // At most ITEM_MAX configs are used; any beyond the sixth get no item.
        int count = System.Math.Min(gemList.Count, ITEM_MAX);

        for(int i = 0; i < count; i++)
        {
            GemCfg gemData = gemList[i];           
            UiBuyGem testBuyGem = new UiBuyGem(mBuyGemItem);

            int x = testBuyGem.GetX() + posX;
            int y = testBuyGem.GetY() + posY;
            // Every mLineCount-th item starts a new row: posX resets and posY becomes one item
            // height plus 20. posY is assigned rather than summed, which covers the single extra
            // row that ITEM_MAX allows.
            if(i > 0 && i % mLineCount == 0)
            {
                posX = 0;
                posY = testBuyGem.GetHeight() + 20;
                x = testBuyGem.GetX();
                y = testBuyGem.GetY() + posY;
            }

            testBuyGem.SetX(x);
            testBuyGem.SetY(y);
            testBuyGem.SetPriceStr(gemData.mPriceDesc);
            testBuyGem.SetContentStr(gemData.mDescribe);
            testBuyGem.SetDiscountStr(gemData.mDecountDesc);
            testBuyGem.SetDiscountCnt(gemData.mDecountCntDesc);
            testBuyGem.SetGemBG(gemData.mGemBgPath);

            mBuyGemItemList.Add(testBuyGem);

            // The column step is one 152-wide item plus an even share of the leftover width across
            // the gaps. With mLineCount 3 that is 152 + (600 - 456) / 2 = 224, giving x offsets 0,
            // 224 and 448.
            if(count > 1)
                posX += (152 + (600 - 152 * mLineCount) / (mLineCount - 1));
            else
                posX = 448;

            // The IAP code stored here is what OnButtonClick later passes as payType.
            testBuyGem.SetUserData((int)gemData.mIAPCode);
        }

        // posY stays 0 with three or fewer items, so the background grows and the privilege button
        // moves down only when a second row exists.
        mBg.SetHeight(mBg.GetHeight() + posY);
        mPrivilegeBtn.SetY(mPrivilegeBtn.GetY() + posY);

        gemList.Clear();
        // The list stays reversed after this, and the controls are added in that reversed order.
        mBuyGemItemList.Reverse();
        AddControl(mBuyGemItemList.ToArray());
    }

    public override void Init()
    {
    }

    public override void OnShow()
    {
        RefreshGems();

        UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show",
            UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad,
            80, 60, 30, 30,
            0.2f, 0.2f);

        animInfo.mDependsTime = false;

        WalletManager.Instance().RegisterNotify(this);

        // The title is widened and moved left when a first purchase is available; otherwise it is
        // narrowed and shifted right.
        if(WalletManager.Instance().CanFristPurchase())
        {
            mTitle.SetWidth(438);
            mTitle.SetPos(399, 80);
        }
        else
        {
            mTitle.SetWidth(198);
            mTitle.SetPos(500, 80);
        }
    }

    public override void OnHide()
    {
        WalletManager.Instance().UnRegisterNotify(this);
    }

    public override void OnButtonClick(UiButton  button , int  type)
    {
        if (type == 0)
        {
            if (RuntimeServices.EqualityOperator(button, mCancelBtn))
            {
                BeginHide();
            }
            else if(RuntimeServices.EqualityOperator(button, mPrivilegeBtn))
            {
                PurchaseManager.Instance().ShowPrivilege();
            }
            else
            {
                foreach(UiBuyGem item in mBuyGemItemList)
                {
                    // The first item whose OnButtonClick accepts the button places the order and
                    // closes the dialog; later items are not checked.
                    if(item.OnButtonClick(button))
                    {
                        int payType = item.GetUserData();
                        WalletManager.Instance().PurchaseOrderGem(payType);
                        BeginHide();
                        break;
                    }
                }
            }
        }
    }

    public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
    {
        if (animInfo.mAnimName == "Hide")
        {
            // The page is hidden, then alpha is reset to 1 so the faded value does not carry into
            // the next show.
            Hide();
            SetAlpha(1.0f);
        }
    }

    void BeginHide()
    {
        UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;

        animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Hide",
            UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad,
            30, 30, 80, 60, 0.2f, 0.2f);
        animInfo.mDependsTime = false;
    }

    void RefreshGems()
    {
        // Discount counts are visible only while a first purchase is still available.
        bool isShow = WalletManager.Instance().CanFristPurchase();
        SetBonusIsShow(isShow);
    }

    void SetBonusIsShow(bool visible)
    {
        foreach (UiBuyGem item in mBuyGemItemList)
        {
            item.VisibleDiscountCnt(visible);
        }
    }

    /// <summary>
    /// Only gem changes matter to this dialog; the other wallet notifications do nothing.
    /// </summary>
    public override void OnChangeWallet(int curValue) { }
    
    public override void OnChangeGem(int curValue)
    {
        RefreshGems();
    }

    public override void OnExchangeGoldSuccess(int curValue) { }
    public override void OnExchangeGoldFail() { }
}
