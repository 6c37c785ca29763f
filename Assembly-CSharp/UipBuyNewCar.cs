using System;

/// <summary>
/// Shows the car bag offer (IAP 20003, car 12003 and items) with its price; the buy button orders it, the close button closes the page.
/// The other bag offers (UipItemBag, UipGiftHighCar) are this page with their own offer.
/// </summary>
[Serializable]
public class UipBuyNewCar : UiDialog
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
		IAPCodeUnit unit = PurchaseManager.Instance().GetIAPUnit((int)GetOfferAction());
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
			OrderOffer();
		}
		else if (button == mCloseBtn)
		{
			Hide();
		}
	}

	protected virtual EIAPAction GetOfferAction()
	{
		return EIAPAction.PurchaseGift_Meal_C;
	}

	protected virtual void OrderOffer()
	{
		PlayerInfoManager.Instance().OrderCarBag(true);
	}
}
