using System;

/// <summary>
/// Shows the high car bag offer (IAP 20004, car 12005 and items) with its price, as UipBuyNewCar does.
/// </summary>
[Serializable]
public class UipGiftHighCar : UipBuyNewCar
{
	protected override EIAPAction GetOfferAction()
	{
		return EIAPAction.PurchaseGift_Meal_D;
	}

	protected override void OrderOffer()
	{
		PlayerInfoManager.Instance().OrderHighCarBag(true);
	}
}
