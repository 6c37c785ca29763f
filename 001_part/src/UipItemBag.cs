using System;

/// <summary>
/// Shows the item bag offer (IAP 20002, thirty of each item) with its price; the buy button orders it, the close button closes the page.
/// </summary>
[Serializable]
public class UipItemBag : UiDialog
{
	public UiBox		mBg;
	public UiLabel		mDesc;
	public UiLabel		mPrice;
	public UiButton		mBuyBtn;
	public UiButton		mCloseBtn;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mDesc);
		AddControl(mPrice);
		AddControl(mBuyBtn);
		AddControl(mCloseBtn);
	}

	public override void OnShow()
	{
		IAPCodeUnit unit = PurchaseManager.Instance().GetIAPUnit((int)EIAPAction.PurchaseGift_Meal_B);
		if (unit != null)
		{
			mDesc.SetText(unit.mDesc);
			mPrice.SetText(unit.mValue);
		}
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mBuyBtn)
		{
			Hide();
			PlayerInfoManager.Instance().OrderItemBag(true);
		}
		else if (button == mCloseBtn)
		{
			Hide();
		}
	}
}
