using System;

/// <summary>
/// Shows the car bag offer (IAP 20003, car 12003 and items) with its price; the buy button orders it, the close button closes the page.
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
		IAPCodeUnit unit = PurchaseManager.Instance().GetIAPUnit((int)EIAPAction.PurchaseGift_Meal_C);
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
			PlayerInfoManager.Instance().OrderCarBag(true);
		}
		else if (button == mCloseBtn)
		{
			Hide();
		}
	}
}
