using System;

/// <summary>
/// Stays over the screen while a purchase waits for the billing bridge's answer, with what is
/// bought and its price. PurchaseManager closes it when the answer comes; the cancel button only
/// closes the page.
/// </summary>
[Serializable]
public class UipPurchase : UiDialog
{
	public UiBox		mBg;
	public UiLabel		mDesc;
	public UiLabel		mPrice;
	public UiButton		mCancel;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mDesc);
		AddControl(mPrice);
		AddControl(mCancel);
	}

	public virtual void SetupPage(IAPCodeUnit unit)
	{
		mDesc.SetText(unit.mDesc);
		mPrice.SetText(unit.mValue);
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0 && button == mCancel)
			Hide();
	}
}
