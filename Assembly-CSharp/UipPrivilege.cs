/*
 * Modal dialog that fills its title, body and sub-title from a CallSysDialog and then shows itself
 * modally. Type-0 clicks go through DoButtonAction. Cancel closes the dialog directly, and any
 * other button goes through PurchasePrivilege, which also ends in BeginHide. Closing takes two
 * steps: BeginHide starts the "Hide" fade and scale, and AnimCallBack hides the page and restores
 * alpha when an animation of that name reports back.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class UipPrivilege : UiDialogIReadyGo
{
	public UiBox mBg;

	public UiLabel mTitle;

	public UiLabel mContentTitle;

	public UiLabel mContext;

	public UiBox mLine;

	public UiBox mLine2;

	public UiBoxButton mBtnOK;

	public UiButton mBtnCancel;

	public Texture2D mOKTexture;

	public Texture2D mPurchaseTexture;

	public UipPrivilege()
	{
	}

    public override   void CreateChild()
	{
		AddControl((UiControl) mBg);
		AddControl((UiControl) mLine);
		AddControl((UiControl) mLine2);
		AddControl((UiControl) mTitle);
		AddControl((UiControl) mContentTitle);
		AddControl((UiControl) mContext);
		AddControl((UiControl) mBtnCancel);
		AddControl((UiControl) mBtnOK);
	}

    public override   void SetupDialog(CallSysDialog csd)
	{
		// A null request leaves the dialog untouched and does not show it.
		if (csd != null)
		{
			mTitle.SetText(csd.mTitle);
			mContext.SetText(csd.mText);
			mContentTitle.SetText(csd.mExText);
			if (WalletManager.Instance().CanFristPurchase())
			{
				mBtnOK.mBox.SetTexture(mOKTexture);
			}
			else
			{
				mBtnOK.mBox.SetTexture(mOKTexture);
			}
			// Shown last, so the texts and the OK texture are in place before the dialog appears.
			ShowModal();
		}
	}

    public override   void OnShow()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
	}

    public override   void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide")
		{
			Hide();
			SetAlpha(1f);
		}
	}

    /// <summary>
    /// Clicks of any type other than 0 are ignored.
    /// </summary>
    public override   void OnButtonClick(UiButton button, int type)
	{
		UipPrivilege uipPrivilege = this;
        if (type == 0)
		{
			uipPrivilege.DoButtonAction(button);
			
		}
	}

	private void DoButtonAction(UiButton button)
	{
		UipPrivilege uipPrivilege = this;
		// Compares through the Boo runtime's equality operator; every button other than cancel is
		// treated as the confirm action.
		if (RuntimeServices.EqualityOperator(button, mBtnCancel))
		{
			uipPrivilege.BeginHide();
		}
		else
		{
			uipPrivilege.PurchasePrivilege();
		}
    }

    private void PurchasePrivilege()
	{
		UipPrivilege uipPrivilege = this;
		if (WalletManager.Instance().CanFristPurchase())
		{
		}
		uipPrivilege.BeginHide();
	}

	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;
		// Both animations carry the name "Hide", which AnimCallBack matches, and both are marked
		// time-independent.
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
	}

    public override   void Main()
	{
	}
}
