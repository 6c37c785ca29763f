/*
 * Modal confirmation for a gem purchase, driven by a CallSysDialog that mCSD holds from
 * SetupDialog until the next type-0 click. OK places a gem order with WalletManager, using
 * mCSD.mObject converted to an int, and then runs the optional OK callback. Cancel runs the
 * optional cancel callback. Either way the dialog starts its "Hide" animation and mCSD is dropped,
 * and AnimCallBack completes the hide when that animation reports back.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class UipPurchaseConfirm : UiDialogIReadyGo
{
	public UiBox mBg;

	public UiLabel mContext;

	public UiLabel mTitle;

	public UiButton mCancel;

	public UiLabelButton mOK;

	public UiBox mGemLogo;

	/// <summary>
	/// Set by SetupDialog and cleared after every type-0 click.
	/// </summary>
	private CallSysDialog mCSD;

	public UipPurchaseConfirm()
	{
	}

    public override   void CreateChild()
	{
		AddControl((UiControl) mBg);
		AddControl((UiControl) mTitle);
		AddControl((UiControl) mContext);
		AddControl((UiControl) mCancel);
		AddControl((UiControl) mOK);
		AddControl((UiControl) mGemLogo);
	}

    public override   void SetupDialog(CallSysDialog call)
	{	
		// A null request changes nothing and does not show the dialog.
		if (call != null) 
		{
			mCSD = call;
			mContext.SetText(mCSD.mText);
			mOK.SetText(call.mOKText);
			ShowModal();
		}
	}

    public override   void OnShow()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
	}

    public override   void OnButtonClick(UiButton button, int type)
	{
		UipPurchaseConfirm uipPurchaseConfirm = this;
		if (type == 0)
		{
			uipPurchaseConfirm.DoButtonAction(button);
			
		}
	}

	private bool DoButtonAction(UiControl button)
	{
		UipPurchaseConfirm uipPurchaseConfirm = this;
		if (RuntimeServices.EqualityOperator(button, mCancel))
		{
			uipPurchaseConfirm.DoCancelButton();
			uipPurchaseConfirm.BeginHide();
		
		}
		else if (RuntimeServices.EqualityOperator(button, mOK))
		{
			uipPurchaseConfirm.DoOKButton();
			uipPurchaseConfirm.BeginHide();
		}
		// Cleared only after the callbacks have run, so they still see the request. Any later
		// click finds it null and only starts the hide again.
		mCSD = null;
		return true;
	}

	private void DoOKButton()
	{
		UipPurchaseConfirm uipPurchaseConfirm = this;
		if (mCSD != null)
		{
			// Convert.ToInt32 turns an mObject of "60" into 60; a string that is not a number
			// throws.
			WalletManager.Instance().PurchaseOrderGem(Convert.ToInt32(mCSD.mObject));
			if (mCSD.mOKCallBack != null)
			{
				// The callback receives the same mObject that sized the order.
				mCSD.mOKCallBack(mCSD.mObject);
			}
			uipPurchaseConfirm.BeginHide();
			
		}
	}

	private void DoCancelButton()
	{
		// Without a request or a cancel callback, cancelling does nothing beyond the hide.
		if (mCSD != null)
		{
			if (mCSD.mCancelCallBack != null)
			{
				mCSD.mCancelCallBack(mCSD.mObject);
			}
		}
    }

    public override   void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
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

    public override   void Main()
	{
	}
}
