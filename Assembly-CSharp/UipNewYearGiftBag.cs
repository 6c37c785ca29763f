using System;

/// <summary>
/// The spring gift bag offer (IAP 20001, five of each item): its price and a buy button. The mask
/// covers the buy button once the bag was bought.
/// </summary>
[Serializable]
public class UipNewYearGiftBag : UiDialog
{
	public UiBox		mBg;
	public UiLabel		mDesc;
	public UiLabel		mPrice;
	public UiButton		mBuyBtn;
	public UiBox		mMask;
	public UiButton		mCloseBtn;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mDesc);
		AddControl(mPrice);
		AddControl(mBuyBtn);
		AddControl(mMask);
		AddControl(mCloseBtn);
	}

	public virtual void RefreshMask()
	{
		IAPCodeUnit unit = PurchaseManager.Instance().GetIAPUnit((int)EIAPAction.PurchaseGift_Meal_A);
		if (unit != null)
		{
			mDesc.SetText(unit.mDesc);
			mPrice.SetText(unit.mValue);
		}
		bool onSale = PlayerInfoManager.Instance().IsSpringBag();
		mMask.SetVisible(!onSale);
		mBuyBtn.Enable(onSale);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mBuyBtn)
		{
			Hide();
			PurchaseManager.Instance().OrderItem((int)EIAPAction.PurchaseGift_Meal_A);
		}
		else if (button == mCloseBtn)
		{
			Hide();
		}
	}
}
