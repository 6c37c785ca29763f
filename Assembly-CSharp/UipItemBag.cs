using System;

/// <summary>
/// Shows the item bag offer (IAP 20002, thirty of each item) with its price, as UipBuyNewCar does.
/// </summary>
[Serializable]
public class UipItemBag : UipBuyNewCar
{
	protected override EIAPAction GetOfferAction()
	{
		return EIAPAction.PurchaseGift_Meal_B;
	}

	protected override void OrderOffer()
	{
		PlayerInfoManager.Instance().OrderItemBag(true);
	}
}
