using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In-app purchases over the device's billing bridge. The items for sale (config/Purchase/IAPCode)
/// are keyed by their action code (EIAPAction). OrderItem shows the purchase page and hands the
/// action to SystemCaller; the bridge answers through UiCommunicator.OnBillingFinish with
/// "orderId@tradeId", which ProcessBill queues and the next Update settles: only a paid answer for
/// a pending order delivers the item, anything else delivers nothing.
/// </summary>
[Serializable]
public class PurchaseManager : Singleton<PurchaseManager>
{
	private const string CONFIG_PATH = "config/Purchase/IAPCode";

	private Dictionary<int, IAPCodeUnit> mIAPDict;

	private Dictionary<int, OrderUnit> mOrderDict;

	private List<IAPPair> mBillList;

	public PurchaseManager()
	{
		mIAPDict = new Dictionary<int, IAPCodeUnit>();
		mOrderDict = new Dictionary<int, OrderUnit>();
		mBillList = new List<IAPPair>();
		LoadConfig();
	}

	/// <summary>
	/// Null for an action that is not for sale.
	/// </summary>
	public virtual IAPCodeUnit GetIAPUnit(int action)
	{
		return mIAPDict.ContainsKey(action) ? mIAPDict[action] : null;
	}

	public virtual void OrderItem(int action)
	{
		IAPCodeUnit unit = GetIAPUnit(action);
		if (unit == null)
		{
			DebugLog.Error("Missing IAP Code-" + action);
			return;
		}
		OrderUnit order = new OrderUnit();
		order.SetUnit(unit);
		order.mOrderType = action;
		mOrderDict[action] = order;
		UipPurchase page = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase)) as UipPurchase;
		if (page)
			page.SetupPage(unit);
		SystemCaller.Instance().OrderItem(action);
	}

	/// <summary>
	/// The bridge's answer; it is settled on the next Update.
	/// </summary>
	public virtual void ProcessBill(string str)
	{
		mBillList.Add(new IAPPair(str));
	}

	public virtual void Update()
	{
		if (mBillList.Count == 0)
			return;
		IAPPair[] bills = mBillList.ToArray();
		mBillList.Clear();
		for (int i = 0; i < bills.Length; i++)
			SettleBill(bills[i]);
	}

	/// <summary>
	/// Offers the privilege (the double-reward and first-purchase bonuses).
	/// </summary>
	public virtual void ShowPrivilege()
	{
		UipPrivilege page = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPrivilege)) as UipPrivilege;
		if (!page || page.IsVisible())
			return;
		CallSysDialog csd = new CallSysDialog();
		csd.mTitle = GameMessageManager.Instance().GetString(1132);
		csd.mText = GameMessageManager.Instance().GetString(10002);
		csd.mExText = GameMessageManager.Instance().GetString(10007);
		page.SetupDialog(csd);
	}

	private void SettleBill(IAPPair pair)
	{
		int action;
		if (!int.TryParse(pair.mOrderId, out action) || !mOrderDict.ContainsKey(action))
			return;
		OrderUnit order = mOrderDict[action];
		mOrderDict.Remove(action);
		UipPurchase page = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase)) as UipPurchase;
		if (page && page.IsVisible())
			page.Hide();
		if (!pair.IsVaild())
		{
			SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1208));
			return;
		}
		Deliver(order.mOrderType);
	}

	private void Deliver(int action)
	{
		IAPCodeUnit unit = GetIAPUnit(action);
		switch ((EIAPAction)action)
		{
			case EIAPAction.PurchaseGift_Meal_A:
				PlayerInfoManager.Instance().PurchaseSpringBag();
				break;
			case EIAPAction.PurchaseGift_Meal_B:
				PlayerInfoManager.Instance().PurchaseItemBag();
				break;
			case EIAPAction.PurchaseGift_Meal_C:
				PlayerInfoManager.Instance().HighCarFreshGift();
				break;
			case EIAPAction.PurchaseGift_Meal_D:
				PlayerInfoManager.Instance().HighCar2FreshGift();
				break;
			case EIAPAction.PurchaseOther_UnlockAll:
				CareerManager.Instance().UnlockAllMap();
				QuickMatchManager.Instance().UnlockAllMap();
				break;
			case EIAPAction.PurchaseOther_DoubleReward:
				WalletManager.Instance().DoubleReward();
				break;
			default:
				// The gem packs: the pack's gems, plus any coins or gems it gives away.
				if (unit.mVal > 0)
					WalletManager.Instance().PurchaseGemAddition(unit.mVal);
				break;
		}
		if (unit.mGiveCoin > 0)
			WalletManager.Instance().PurchaseMoneyAddition(unit.mGiveCoin);
		if (unit.mGiveGem > 0)
			WalletManager.Instance().GemAddition(unit.mGiveGem);
	}

	private void LoadConfig()
	{
		ConfigXml xml = new ConfigXml(CONFIG_PATH);
		while (xml.FindChildNode("IAP"))
		{
			IAPCodeUnit unit = new IAPCodeUnit();
			unit.mAction = xml.GetChildAttrib_Int("action");
			unit.mCode = xml.GetChildAttrib("code");
			unit.mPlatformCode = xml.GetChildAttrib("platformCode");
			unit.mValue = xml.GetChildAttrib("value");
			unit.mDesc = xml.GetChildAttrib("desc");
			unit.mVal = xml.GetChildAttrib_Int("val");
			unit.mGiveCoin = xml.GetChildAttrib_Int("giveCoin");
			unit.mGiveGem = xml.GetChildAttrib_Int("giveGem");
			mIAPDict[unit.mAction] = unit;
		}
	}
}
