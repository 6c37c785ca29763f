/*
 * Lazily created singleton that holds the garage state: bought car ids, the selected car, the
 * owned-car count, and per-car level and attribute strings. The constructor loads all of it from
 * PlayerSettingsManager, and each change is written back and followed by Save. Changes to the
 * owned count notify IOwnCar listeners, and attribute upgrades notify IUpgradeCar listeners.
 * During a notify pass, unregistering goes into a pending list that is applied when the pass ends.
 * Upgrades take two steps: SetNowUpgradeAttr records the car and attribute, then
 * ConfirmUpgradeCarAttrLevel applies the upgrade and charges the price.
 */
#pragma warning disable 109

using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GarageManager : object {
	private const string SELECTED_CAR_ID = "GarageManager_Selected_Car_ID";

	private const string OWN_CAR_COUNT = "GarageManager_Own_Car_Count";

	private const string CAR_CURR_LEVEL = "GarageManager_Car_Curr_Level";

	private const string BUY_CAR_LIST = "GarageManager_Buy_Car_List";

	private const string CAR_ATTR_LEVEL = "GarageManager_Car_Attr_Level";

	/// <summary>
	/// Fixed length of the byte arrays returned by GetBuyCarList and GetCarLvl.
	/// </summary>
	public const int TOTAL_CAR_COUNT = 8;

	private static GarageManager mInstance;

	private List<IUpgradeCar> mUpCarNotifyList;

	private List<IUpgradeCar> mPendingDelUpCarList;

	/// <summary>
	/// True while mUpCarNotifyList is being iterated; UnRegisterUpCarNotify then queues into
	/// mPendingDelUpCarList instead of removing.
	/// </summary>
	private bool mLockUpCarNotify;

	private List<IOwnCar> mNotifyList;

	private List<IOwnCar> mPendingDelList;

	/// <summary>
	/// Maps a car id string to a level string. It is seeded with "1" for every CraftData id, then
	/// replaced by the saved dictionary.
	/// </summary>
	private Dictionary<string, string> mCarLevelDict;

	/// <summary>
	/// Maps a car id string to an attribute-level string that CarAttrLevelInfo parses, defaulting
	/// to "1_1_1".
	/// </summary>
	private Dictionary<string, string> mCarAttrDict;

	/// <summary>
	/// True while mNotifyList is being iterated; UnRegisterNotify then queues into mPendingDelList
	/// instead of removing.
	/// </summary>
	private bool mLockNotify;

	public const int Default_Car_ID = 12001;

	public const int Default_Car_Level = 1;

	public const string Default_Car_Attr = "1_1_1";

	/// <summary>
	/// Bought car ids as decimal strings, persisted as one comma-joined string under BUY_CAR_LIST.
	/// </summary>
	private string[] mBuyCarList;

	private int mSelectedCarId;

	private int mOwnCarCount;

	/// <summary>
	/// Attribute and car chosen by SetNowUpgradeAttr and read by ConfirmUpgradeCarAttrLevel.
	/// </summary>
	private int mUpgradeAttr;

	private int mUpgradeCarId;

	public GarageManager()
	{
		mUpCarNotifyList = new List<IUpgradeCar>();
		mPendingDelUpCarList = new List<IUpgradeCar>();
		mNotifyList = new List<IOwnCar>();
		mPendingDelList = new List<IOwnCar>();
		mCarLevelDict = new Dictionary<string, string>();
		mCarAttrDict = new Dictionary<string, string>();
		string text = PlayerSettingsManager.Instance().GetString(GarageManager.BUY_CAR_LIST, string.Empty);
		// A missing or empty saved list gives an empty array. RemoveEmptyEntries drops blanks left
		// by stray commas, so "12001,,12002" yields two ids.
		if (string.IsNullOrEmpty(text))
		{
			this.mBuyCarList = new string[0];
		}
		else
		{
			this.mBuyCarList = text.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
		}
		this.mSelectedCarId = PlayerSettingsManager.Instance().GetInt(GarageManager.SELECTED_CAR_ID, 12001);
		this.mOwnCarCount = PlayerSettingsManager.Instance().GetInt(GarageManager.OWN_CAR_COUNT, 0);
		// The checked cast throws OverflowException if the saved count is negative.
		AchievementCollector.Instance().SyncAchieveData(EAchvDataType.DT_UnlockCarCnt, checked((uint)this.mOwnCarCount));
		CraftData[] array = Singleton<CraftDataManager>.Instance().GetAllData();
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		// Defaults are built for every car in the craft data, so each id has a fallback entry. Add
		// throws if two CraftData entries share an id.
		for (int i = 0; i < array.Length; i++)
		{
			this.mCarLevelDict.Add(array[i].GetID().ToString(), 1.ToString());
			dictionary.Add(array[i].GetID().ToString(), "1_1_1");
		}
		this.mCarLevelDict = PlayerSettingsManager.Instance().GetDictionary(GarageManager.CAR_CURR_LEVEL, this.mCarLevelDict, true);
		this.mCarAttrDict = PlayerSettingsManager.Instance().GetDictionary(GarageManager.CAR_ATTR_LEVEL, dictionary, true);
	}

	/// <summary>
	/// The first call constructs the instance, which loads all saved garage data.
	/// </summary>
	public static GarageManager Instance()
	{
		if (GarageManager.mInstance == null)
		{
			GarageManager.mInstance = new GarageManager();
		}
		return GarageManager.mInstance;
	}

	/// <summary>
	/// Returns one flag per CraftData position: bought[j] is 1 when the j-th craft id is in the
	/// bought list. For example, bought "12001,12003" with crafts ordered 12001, 12002, 12003 gives
	/// 1,0,1,0,0,0,0,0.
	/// </summary>
	public virtual byte[] GetBuyCarList()
	{
		byte[] bought = new byte[TOTAL_CAR_COUNT];
		CraftData[] crafts = Singleton<CraftDataManager>.Instance().GetAllData();
		for (int i = 0; i < this.mBuyCarList.Length; i++)
		{
			for (int j = 0; j < crafts.Length; j++)
			{
				if (crafts[j].GetID() == Convert.ToInt32(this.mBuyCarList[i]))
				{
					bought[j] = 1;
					break;
				}
			}
		}
		return bought;
	}

	/// <summary>
	/// Fills slots in the order the dictionary enumerates its keys. Entries past the eighth are
	/// skipped, and the checked byte cast throws for levels outside 0–255.
	/// </summary>
	public virtual byte[] GetCarLvl()
	{
		byte[] levels = new byte[TOTAL_CAR_COUNT];
		int slot = 0;
		Dictionary<string, string>.KeyCollection.Enumerator enumerator = this.mCarLevelDict.Keys.GetEnumerator();
		while (enumerator.MoveNext())
		{
			string carId = enumerator.Current;
			int level = Convert.ToInt32(this.mCarLevelDict[carId]);
			if (slot >= 0 && slot < levels.Length)
			{
				levels[slot] = checked((byte)level);
			}
			slot++;
		}
		return levels;
	}

	/// <summary>
	/// Duplicates are ignored, so each listener is called at most once per pass.
	/// </summary>
	public virtual void RegisterNotify(IOwnCar notify)
	{
		if (!this.mNotifyList.Contains(notify))
		{
			this.mNotifyList.Add(notify);
		}
	}

	/// <summary>
	/// While ChangeCarCount is looping, removal is deferred to EndNotify, so the list is not
	/// changed during iteration.
	/// </summary>
	public virtual void UnRegisterNotify(IOwnCar notify)
	{
		if (!this.mLockNotify)
		{
			if (this.mNotifyList.Contains(notify))
			{
				this.mNotifyList.Remove(notify);
			}
		}
		else if (!this.mPendingDelList.Contains(notify))
		{
			this.mPendingDelList.Add(notify);
		}
	}

	public virtual void RegisterUpCarNotify(IUpgradeCar notify)
	{
		if (!this.mUpCarNotifyList.Contains(notify))
		{
			this.mUpCarNotifyList.Add(notify);
		}
	}

	/// <summary>
	/// Same deferral as UnRegisterNotify, applied by EndUpCarNotify after the upgrade notify loop.
	/// </summary>
	public virtual void UnRegisterUpCarNotify(IUpgradeCar notify)
	{
		if (!this.mLockUpCarNotify)
		{
			if (this.mUpCarNotifyList.Contains(notify))
			{
				this.mUpCarNotifyList.Remove(notify);
			}
		}
		else if (!this.mPendingDelUpCarList.Contains(notify))
		{
			this.mPendingDelUpCarList.Add(notify);
		}
	}

	/// <summary>
	/// Matches the id's decimal string exactly against the stored entries.
	/// </summary>
	public virtual bool IsBuyCar(int carId)
	{
		return this.mBuyCarList != null && this.mBuyCarList.Length > 0 && Array.IndexOf<string>(this.mBuyCarList, carId.ToString()) != -1;
	}

	/// <summary>
	/// Returns false only when the car is already bought. Otherwise it appends the id, persists the
	/// comma-joined list, saves, and raises the owned count by one, which notifies listeners.
	/// Example: {"12001"} plus 12003 stores "12001,12003".
	/// </summary>
	public virtual bool AddBuyCar(int carId)
	{
		if (this.mBuyCarList != null && this.mBuyCarList.Length > 0)
		{
			int num = -1;
			num = Array.IndexOf<string>(this.mBuyCarList, carId.ToString());
			if (num == -1)
			{
				string text = string.Join(",", this.mBuyCarList);
				text = text + ("," + carId.ToString());
				this.mBuyCarList = text.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
				PlayerSettingsManager.Instance().SetString(GarageManager.BUY_CAR_LIST, text);
				this.Save();
				this.OwnCarCountAddition(1);
				return true;
			}
			return false;
		}
		// Empty-list path: the new id becomes the only entry.
		this.mBuyCarList = new string[]
		{
			carId.ToString()
		};
		PlayerSettingsManager.Instance().SetString(GarageManager.BUY_CAR_LIST, string.Join(",", this.mBuyCarList));
		this.Save();
		this.OwnCarCountAddition(1);
		return true;
	}

	public virtual void SetNowUpgradeAttr(int carId, int attrId)
	{
		this.mUpgradeCarId = carId;
		this.mUpgradeAttr = attrId;
	}

	public virtual int GetNowUpgradeAttr()
	{
		return this.mUpgradeAttr;
	}

	public virtual int GetUpgradeCarId()
	{
		return this.mUpgradeCarId;
	}

	public virtual void SetSelectedCarId(int carId)
	{
		this.mSelectedCarId = carId;
		PlayerSettingsManager.Instance().SetInt(GarageManager.SELECTED_CAR_ID, carId);
		this.Save();
	}

	/// <summary>
	/// Changes only the in-memory selection; the saved SELECTED_CAR_ID is left as it was.
	/// </summary>
	public virtual void SetSelectedCarIdWithoutSaving(int carId)
	{
		this.mSelectedCarId = carId;
	}

	public virtual int GetSelectedCarId()
	{
		return this.mSelectedCarId;
	}

	public virtual bool IsSelectedCarBuy()
	{
		return this.IsBuyCar(this.mSelectedCarId);
	}

	public virtual int GetTutorialCarId()
	{
		return 12003;
	}

	public virtual int GetOwnCarCount()
	{
		return this.mOwnCarCount;
	}

	/// <summary>
	/// The checked addition throws OverflowException instead of wrapping past int.MaxValue.
	/// </summary>
	public virtual void OwnCarCountAddition(int addition)
	{
		this.mOwnCarCount = checked(this.mOwnCarCount + addition);
		this.ChangeCarCount(this.mOwnCarCount);
	}

	/// <summary>
	/// Persists and saves the count before notifying listeners, then syncs the achievement counter.
	/// The uint cast throws if the count is negative.
	/// </summary>
	public virtual void ChangeCarCount(int newOwnCarCount)
	{
		this.mOwnCarCount = newOwnCarCount;
		PlayerSettingsManager.Instance().SetInt(GarageManager.OWN_CAR_COUNT, this.mOwnCarCount);
		this.Save();
		this.BeginNotify();
		for (int i = 0; i < this.mNotifyList.Count; i++)
		{
			this.mNotifyList[i].OnChangeCarCount(this.mOwnCarCount);
		}
		this.EndNotify();
		AchievementCollector.Instance().SyncAchieveData(EAchvDataType.DT_UnlockCarCnt, checked((uint)newOwnCarCount));
	}

	/// <summary>
	/// Returns 0 for an empty stored level. The indexer throws KeyNotFoundException for an id with
	/// no entry.
	/// </summary>
	public virtual int GetCurrCarLevel(int carId)
	{
		return (this.mCarLevelDict == null || string.IsNullOrEmpty(this.mCarLevelDict[carId.ToString()])) ? 0 : Convert.ToInt32(this.mCarLevelDict[carId.ToString()]);
	}

	/// <summary>
	/// attrId 1, 2 and 3 select the max-speed, turbo and acceleration levels. Any other id, or info
	/// that is missing or unparsable, gives 0.
	/// </summary>
	public virtual int GetAttrLevel(int carId, int attrId)
	{
		CarAttrLevelInfo carAttrInfo = this.GetCarAttrInfo(carId);
		if (carAttrInfo == null)
		{
			return 0;
		}
		int num = attrId;
		if (num == 1)
		{
			return carAttrInfo.mMaxSpeedLv;
		}
		if (num == 2)
		{
			return carAttrInfo.mTurboLv;
		}
		if (num != 3)
		{
			return 0;
		}
		return carAttrInfo.mAccLv;
	}

	/// <summary>
	/// Builds a new CarAttrLevelInfo from the stored string on every call. Returns null when the
	/// string is empty or parseToProperty fails.
	/// </summary>
	public virtual CarAttrLevelInfo GetCarAttrInfo(int carId)
	{
		if (this.mCarAttrDict == null || string.IsNullOrEmpty(this.mCarAttrDict[carId.ToString()]))
		{
			return null;
		}
		CarAttrLevelInfo carAttrLevelInfo = new CarAttrLevelInfo();
		return carAttrLevelInfo.parseToProperty(this.mCarAttrDict[carId.ToString()]) ? carAttrLevelInfo : null;
	}

	/// <summary>
	/// Weighted score from the display data at each attribute's level: 70% max speed, 10%
	/// acceleration delta and 20% turbo speed-up, times 3, rounded. Example: 100, 50 and 20 give
	/// (70 + 5 + 4) × 3 = 237.
	/// </summary>
	public virtual int GetCarCurrPerformance(int carId)
	{
		CarAttrLevelInfo carAttrInfo = GarageManager.Instance().GetCarAttrInfo(carId);
		if (carAttrInfo != null)
		{
			CarDisplayBarParam maxSpeedData = CarDataManager.Instance().GetCarDisplayData(carId, carAttrInfo.mMaxSpeedLv);
			CarDisplayBarParam turboData = CarDataManager.Instance().GetCarDisplayData(carId, carAttrInfo.mTurboLv);
			CarDisplayBarParam accData = CarDataManager.Instance().GetCarDisplayData(carId, carAttrInfo.mAccLv);
			return Mathf.RoundToInt((maxSpeedData.mMaxSpeed * 0.7f + accData.mSpeedUpDelta * 0.1f + turboData.mMaxSpeedUp * 0.2f) * 3f);
		}
		return 0;
	}

	/// <summary>
	/// Only asks WalletManager to try exchanging gold for target; the return value is always 0.
	/// </summary>
	public virtual int GetDeltaMoney(int target)
	{
		WalletManager.Instance().TryExchangeGold(target);
		return 0;
	}

	/// <summary>
	/// Only bought cars with a positive max level can be upgraded; a null info starts from a fresh
	/// CarAttrLevelInfo. An attribute below the max rises by one. An attribute already at the max
	/// becomes -1, so nothing is stored and false is returned. Example: with max 5, turbo 4 becomes
	/// 5 and is saved, while turbo 5 fails.
	/// </summary>
	private bool UpgradeCarAttrLevel(int carId, int attrId)
	{
		int carMaxLevel = CarDataManager.Instance().GetCarMaxLevel(carId);
		CarAttrLevelInfo carAttrLevelInfo = this.GetCarAttrInfo(carId);
		if (carMaxLevel > 0 && this.IsBuyCar(carId))
		{
			if (carAttrLevelInfo == null)
			{
				carAttrLevelInfo = new CarAttrLevelInfo();
			}
			int num = 0;
			switch (attrId)
			{
			case 1:
				carAttrLevelInfo.mMaxSpeedLv = ((carAttrLevelInfo.mMaxSpeedLv < carMaxLevel) ? checked(carAttrLevelInfo.mMaxSpeedLv + 1) : -1);
				num = carAttrLevelInfo.mMaxSpeedLv;
				break;
			case 2:
				carAttrLevelInfo.mTurboLv = ((carAttrLevelInfo.mTurboLv < carMaxLevel) ? checked(carAttrLevelInfo.mTurboLv + 1) : -1);
				num = carAttrLevelInfo.mTurboLv;
				break;
			case 3:
				carAttrLevelInfo.mAccLv = ((carAttrLevelInfo.mAccLv < carMaxLevel) ? checked(carAttrLevelInfo.mAccLv + 1) : -1);
				num = carAttrLevelInfo.mAccLv;
				break;
			default:
				return false;
			}
			// Only a positive new level is written back, as the info's ToString form, and then
			// saved.
			if (num > 0)
			{
				if (!this.mCarAttrDict.ContainsKey(carId.ToString()))
				{
					this.mCarAttrDict.Add(carId.ToString(), carAttrLevelInfo.ToString());
				}
				else
				{
					this.mCarAttrDict[carId.ToString()] = carAttrLevelInfo.ToString();
				}
				PlayerSettingsManager.Instance().SetDictionary(GarageManager.CAR_ATTR_LEVEL, this.mCarAttrDict);
				this.Save();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// obj is the price, read with Convert.ToInt32. Money is deducted only if the upgrade
	/// succeeded; then each IUpgradeCar listener receives the car's current level and the attribute
	/// id.
	/// </summary>
	public virtual void ConfirmUpgradeCarAttrLevel(object obj)
	{
		int num = Convert.ToInt32(obj);
		int nowUpgradeAttr = this.GetNowUpgradeAttr();
		if (this.UpgradeCarAttrLevel(this.mUpgradeCarId, nowUpgradeAttr))
		{
			WalletManager.Instance().MoneyAddition(checked(0 - num));
			this.BeginUpCarNotify();
			for (int i = 0; i < this.mUpCarNotifyList.Count; i++)
			{
				this.mUpCarNotifyList[i].OnUpgradeCarLevel(this.GetCurrCarLevel(this.mUpgradeCarId), nowUpgradeAttr);
			}
			this.EndUpCarNotify();
		}
	}

	public virtual void Save()
	{
		PlayerSettingsManager.Instance().Save();
	}

	/// <summary>
	/// Pair with EndNotify around every iteration of mNotifyList.
	/// </summary>
	private void BeginNotify()
	{
		this.mLockNotify = true;
	}

	/// <summary>
	/// Clears the lock first, then applies the removals queued during the pass.
	/// </summary>
	private void EndNotify()
	{
		this.mLockNotify = false;
		if (this.mPendingDelList.Count > 0)
		{
			for (int i = 0; i < this.mPendingDelList.Count; i++)
			{
				if (this.mNotifyList.Contains(this.mPendingDelList[i]))
				{
					this.mNotifyList.Remove(this.mPendingDelList[i]);
				}
			}
			this.mPendingDelList.Clear();
		}
	}

	private void BeginUpCarNotify()
	{
		this.mLockUpCarNotify = true;
	}

	private void EndUpCarNotify()
	{
		this.mLockUpCarNotify = false;
		if (this.mPendingDelUpCarList.Count > 0)
		{
			for (int i = 0; i < this.mPendingDelUpCarList.Count; i++)
			{
				if (this.mUpCarNotifyList.Contains(this.mPendingDelUpCarList[i]))
				{
					this.mUpCarNotifyList.Remove(this.mPendingDelUpCarList[i]);
				}
			}
			this.mPendingDelUpCarList.Clear();
		}
	}

	public virtual void Main()
	{
	}
}
