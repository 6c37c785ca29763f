/*
 * Keeps the player's gold and gem balances, saves both through PlayerSettingsManager after every
 * change, and tells registered IWallet listeners about balance changes and gold-exchange results.
 * The lazily created single instance loads the exchange table, the saved balances and two saved
 * flags in its constructor. Exchange prices a gold shortfall in gems, and a dialog confirms it;
 * the dialog's callbacks call ExchangeToGold. When gems fall short, GetDeltaOrderCode picks an
 * in-app purchase tier, and either a confirmation dialog or a direct order follows. A listener
 * removal requested during a notification loop is queued and applied by EndNotify.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

[Serializable]
public class WalletManager
{
    /// <summary>
    /// Dialog callback shape; the object argument is whatever payload the dialog carried, such as
    /// an ExchangeDataUnit.
    /// </summary>
    public delegate bool Callback(object a);

    private const string WALLET_DATA_KEY = "Wallet_Count";
    private const string GEM_DATA_KEY = "Gem_Count";
    private const string FRIST_PURCHASE = "Frist_Purchase_T";
    private const string CONFIG_PATH = "config/Wallet/PurchaseList.csv";
    private const string EXCHANGE_CONFIG_PATH = "config/Purchase/ExchangeData";
    private const string DOUBLE_REWARD = "DOUBLE_REWARD";

    /// <summary>
    /// Default values for the two saved flags. First purchase stays available while the stored
    /// value still equals its default, and the double reward counts as bought once the stored value
    /// differs from its default.
    /// </summary>
    private const int FRIST_PURCHASE_FLAG = 3284915;
    private const int DOUBLE_REWARD_FLAG = 2195484;

    /// <summary>
    /// Piecewise rates used by Exchange, and the middle curve meets the outer ones. At 600000 gold,
    /// -5.4166666e-08 x 600000 cancels 0.0325, giving 60 gems as the linear part does. At 4200000
    /// the factor becomes 0.805, matching EXCHANGE_RATE_E.
    /// </summary>
    private const float EXCHANGE_RATE_A = 0.0001f;
    private const float EXCHANGE_RATE_B = -5.4166666e-08f;
    private const float EXCHANGE_RATE_C = 0.03250f;
    private const float EXCHANGE_RATE_D = 1f;
    private const float EXCHANGE_RATE_E = 0.8050f;
    private const float EXCHANGE_LINE_A = 600000f;
    private const float EXCHANGE_LINE_B = 4200000f;

    public const float PURCHASE_DISCOUNT = 0.8f;

    private static WalletManager mInstance;

    private readonly List<IWallet> mNotifyList = new List<IWallet>();
    /// <summary>
    /// Listeners whose removal was requested while mLockNotify was set; EndNotify removes them.
    /// </summary>
    private readonly List<IWallet> mPendingDelList = new List<IWallet>();
    /// <summary>
    /// True while a notification loop runs, so UnRegisterNotify defers removal instead of shifting
    /// the list under the loop's index.
    /// </summary>
    private bool mLockNotify;

    private uint mCurMoney;
    private uint mCurGem;
    private int mFristPurchase = FRIST_PURCHASE_FLAG;
    private int mDoubleReward = DOUBLE_REWARD_FLAG;

    private PurchaseMoneyArray mPurchaseArray;
    private ExchangeDataUnit mCurrentExchangeDataUnit;

    private readonly Dictionary<int, ExchangeDataUnit> mExchangeDataDict = new Dictionary<int, ExchangeDataUnit>();

    public WalletManager()
    {
        LoadExchangeData();
        LoadSaveData();
        mFristPurchase = PlayerSettingsManager.Instance().GetInt(FRIST_PURCHASE, FRIST_PURCHASE_FLAG);
        mDoubleReward = PlayerSettingsManager.Instance().GetInt(DOUBLE_REWARD, DOUBLE_REWARD_FLAG);
    }

    public static WalletManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new WalletManager();
        }
        return mInstance;
    }

    public bool CanFristPurchase()
    {
        return mFristPurchase == FRIST_PURCHASE_FLAG;
    }

    public bool CanDoubleReward()
    {
        // True only after DoubleReward has stored 0 in place of the default.
        return mDoubleReward != DOUBLE_REWARD_FLAG;
    }

    public string GetCurrencyName(ECurrencyType type)
    {
        switch (type)
        {
            case ECurrencyType.CT_GoldCoin:
                return GameMessageManager.Instance().GetString(1184);
            case ECurrencyType.CT_Diamond:
                return GameMessageManager.Instance().GetString(1185);
        }
        // Other currency types get an empty name.
        return string.Empty;
    }

    public void CurrencyAddition(ECurrencyType type, int addition)
    {
        switch (type)
        {
            case ECurrencyType.CT_GoldCoin:
                MoneyAddition(addition);
                break;
            case ECurrencyType.CT_Diamond:
                GemAddition(addition);
                break;
        }
    }

    public void OrderDoubleReward()
    {
        PurchaseManager.Instance().OrderItem(30002);
    }

    /// <summary>
    /// Marks the double reward as bought and saves at once, so CanDoubleReward stays true in later
    /// sessions. Then it shows two toasts and informs PrivilegeManager.
    /// </summary>
    public void DoubleReward()
    {
        mDoubleReward = 0;
        PlayerSettingsManager.Instance().SetInt(DOUBLE_REWARD, mDoubleReward);
        PlayerSettingsManager.Instance().Save();
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(10003));
        PrivilegeManager.Instance().NotifyPurchaseDoubleReward(true);
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1206));
    }

    public void RegisterNotify(IWallet notify)
    {
        if (!mNotifyList.Contains(notify))
        {
            mNotifyList.Add(notify);
        }
    }

    /// <summary>
    /// During a notification the listener is queued once instead of removed, and EndNotify drops it
    /// later; outside a notification it is removed directly. Registration has no such lock, and a
    /// listener added mid-loop is reached in the same loop because Count is re-read.
    /// </summary>
    public void UnRegisterNotify(IWallet notify)
    {
        if (!mLockNotify)
        {
            if (mNotifyList.Contains(notify))
            {
                mNotifyList.Remove(notify);
            }
        }
        else if (!mPendingDelList.Contains(notify))
        {
            mPendingDelList.Add(notify);
        }
    }

    public uint GetCurrMoney()
    {
        return mCurMoney;
    }

    public void PurchaseMoneyAddition(int addition)
    {
        // The purchase toast appears only once the first-purchase bonus has been used.
        if (!CanFristPurchase())
        {
            SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(1054), new[] {addition}));
        }
        MoneyAddition(addition);
        // Task data type 1 marks gold here and in MoneyAddition; GemAddition uses 2 for gems.
        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Buy, 1, (uint) addition);
    }

    public void MoneyAddition(int addition)
    {
        // The sum is computed as long and cast back to uint. A deduction larger than the balance
        // wraps to a large value under the default unchecked cast, so the balance must be checked
        // before deducting.
        mCurMoney = (uint) (mCurMoney + addition);
        ChangeMoney(mCurMoney);
        // Only spending is reported, using the positive amount: an addition of -300 reports 300
        // coins paid and 300 gold used.
        if (addition < 0)
        {
            AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_CoinPay, (uint) (-addition));
            TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Use, 1, (uint) (-addition));
        }
    }

    /// <summary>
    /// Sets the balance rather than adding to it. It saves both balances, then notifies each
    /// listener with the new gold count under the notify lock.
    /// </summary>
    public void ChangeMoney(uint curCount)
    {
        mCurMoney = curCount;
        SaveMoney();
        BeginNotify();
        for(var i = 0; i < mNotifyList.Count; i++)
        {
             mNotifyList[i].OnChangeWallet((int)mCurMoney);
        }
        EndNotify();
    }

    public void PurchaseMoney()
    {
        var dialog = (UipRecharge)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRecharge));
        if (dialog && !dialog.IsVisible())
        {
            dialog.ShowModal();
        }
    }

    public void PurchaseOrderMoney(int orderCode)
    {
        PurchaseManager.Instance().OrderItem(orderCode);
    }

    public void PurchaseGem()
    {
        var dialog = (UipBuyGems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyGems));
        if (dialog && !dialog.IsVisible())
        {
            dialog.ShowModal();
        }
    }

    public uint GetCurrentGem()
    {
        return mCurGem;
    }

    /// <summary>
    /// Returns false without a dialog when gold already exceeds the target. Otherwise it prices the
    /// shortfall in gems, at least 1, and opens the exchange dialog if the page exists, returning
    /// true either way.
    /// </summary>
    public bool TryExchangeGold(int targetGoldValue)
    {
        const float maxExchangeRuby = 1f;
        if (GetCurrMoney() > targetGoldValue)
        {
            return false;
        }
        var needExchangeRuby = targetGoldValue - (int)GetCurrMoney();
        // Example: with 1000 gold held and a target of 5000, the shortfall is 4000, Exchange gives
        // 1.4, and the cast makes it 1 gem. Equal gold and target give a shortfall of 0, which is
        // priced at the 1-gem minimum.
        var ruby = (int)Exchange(needExchangeRuby);
        if (ruby < maxExchangeRuby)
        {
            ruby = (int)maxExchangeRuby;
        }
        var unit = new ExchangeDataUnit {mDeltaGold = needExchangeRuby, mExchangeGem = ruby};
        var param = new CallSysDialog();
        param.mTitle = GameMessageManager.Instance().GetString(1144);
        param.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1145), new[] {needExchangeRuby});
        param.mOKText = ruby.ToString();
        param.mObject = unit;
        // OK spends the gems through ExchangeGem using the unit above; cancel reports a failed
        // exchange to listeners.
        param.mOKCallBack = ExchangeGem;
        param.mCancelCallBack = NochangeGem;
        var dialog = (UipExchange)Singleton<UiManager>.Instance().GetUiPage(typeof(UipExchange));
        if (dialog)
        {
            dialog.SetupDialog(param);
        }
        return true;
    }

    /// <summary>
    /// Runs a preset exchange from the config table keyed by actionId; unknown keys do nothing.
    /// </summary>
    public void ExChangeGoldMeal(int meal)
    {
        if (!mExchangeDataDict.ContainsKey(meal))
        {
            return;
        }
        ExchangeToGold(mExchangeDataDict[meal]);
    }

    private bool NochangeGem(object obj)
    {
        NotifyExchangeGoldFailed();
        return true;
    }

    private bool ExchangeGem(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        var data = obj as ExchangeDataUnit;
        if (data == null)
        {
            DebugLog.Error("Missing ExchangeData!!!!!!!");
            return false;
        }
        ExchangeToGold(data);
        return true;
    }

    /// <summary>
    /// Maps the gem shortfall (target minus current gems) to a purchase order code: up to 20 gives
    /// 10001, 21-65 gives 10002, 66-115 gives 10004, 116-245 gives 10005, and more gives 10006.
    /// Example: with 30 gems held and 80 needed, the shortfall is 50, giving 10002. Zero or
    /// negative shortfalls fall in the first tier.
    /// </summary>
    private int GetDeltaOrderCode(int targetGem)
    {
        var result = targetGem - (int)GetCurrentGem();
        return result <= 20 ? 10001 : (result <= 65 ? 10002 : (result <= 115 ? 10004 :(result <= 245 ? 10005 : 10006)));
    }

    /// <summary>
    /// With enough gems, it deducts them, credits the gold, notifies success and plays the purchase
    /// sound. Otherwise it notifies failure and offers a gem purchase sized to the missing gems.
    /// </summary>
    private void ExchangeToGold(ExchangeDataUnit data)
    {
        if ((int)GetCurrentGem() >= data.mExchangeGem)
        {
            GemAddition(0 - data.mExchangeGem);
            MoneyAddition(data.mDeltaGold);
            NotifyExchangeGoldSuccess();
            Singleton<SoundManager>.Instance().PlayGuiSound(ESndUiSound.Purchase);
        }
        else
        {
            NotifyExchangeGoldFailed();
            AskExchange(data);
        }
    }

    private void AskExchange(ExchangeDataUnit data)
    {
        if (data == null)
        {
            return;
        }
        var orderCode = GetDeltaOrderCode(data.mExchangeGem);
        var unit = PurchaseManager.Instance().GetIAPUnit(orderCode);
        if (unit == null)
        {
            DebugLog.Error("Missing IAP Code-" + orderCode);
            return;
        }
        var param = new CallSysDialog();
        param.mText = GameMessageManager.Instance().GetString(1146);
        // Message 10005 replaces 1147 as the confirm text when IsTel is true; both are formatted
        // with the IAP unit's value and description.
        var index = PlayerRankerManager.Instance().IsTel() ? 10005 : 1147;
        param.mOKText = StringEx.ComposeString(GameMessageManager.Instance().GetString(index), new[] {unit.mValue, unit.mDesc});
        param.mObject = orderCode;
        var dialog = (UipPurchaseConfirm)Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchaseConfirm));
        if (dialog)
        {
            dialog.SetupDialog(param);
        }
    }

    private bool OKPurchase(object obj)
    {
        var tar = Convert.ToInt32(obj);
        DoPurchase(tar);
        return true;
    }

    /// <summary>
    /// While the first-purchase bonus is available, it shows a dialog with the bought amount,
    /// clears and stores the flag, then credits double: buying 100 gives 200 gems. Later purchases
    /// show a toast and credit the amount unchanged.
    /// </summary>
    public void PurchaseGemAddition(int addition)
    {
        if (CanFristPurchase())
        {
            var param = new CallSysDialog();
            param.mOKText = GameMessageManager.Instance().GetString(1020);
            param.mTitle = GameMessageManager.Instance().GetString(1052);
            param.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1053), new[] {addition});
            SystemCaller.Instance().CreateWarningDialog(param);
            mFristPurchase = 0;
            // Only SetInt happens here; the Save comes from SaveMoney inside GemAddition below.
            PlayerSettingsManager.Instance().SetInt(FRIST_PURCHASE, mFristPurchase);
            addition *= 2;
        }
        else
        {
            SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(10000), new[] {addition}));
        }
        GemAddition(addition);
    }

    public void GemAddition(int addition)
    {
        // Uses the same long-to-uint cast as MoneyAddition, so deductions need the gem balance
        // checked first.
        mCurGem = (uint) (mCurGem + addition);
        ChangeGem(mCurGem);
        if (addition < 0)
        {
            AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_DiamondPay, (uint) (-addition));
            TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Use, 2, (uint) (-addition));
       }
    }

    public void ChangeGem(uint gemCount)
    {
        mCurGem = gemCount;
        SaveMoney();
        BeginNotify();
        for (var i = 0; i < mNotifyList.Count; i++)
        {
            mNotifyList[i].OnChangeGem((int)mCurGem);
        }
        EndNotify();
    }

    public void PurchaseOrderGem(int orderCode)
    {
        PurchaseManager.Instance().OrderItem(orderCode);
    }

    public void PurchaseOrderByGem(int gemPay)
    {
        PurchaseOrderByGem(gemPay, null, null);
    }

    /// <summary>
    /// With enough gems, the price is deducted and neither callback runs. Otherwise a gem purchase
    /// sized by price minus current gems is started, and the callbacks go to its confirmation
    /// dialog.
    /// </summary>
    public void PurchaseOrderByGem(int gemPay, WalletManager.Callback OKCallBack, WalletManager.Callback CancelCallBack)
    {
        if (GetCurrentGem() >= gemPay)
        {
            GemAddition(0 - gemPay);
        }
        else
        {
            DoPurchase(gemPay, OKCallBack, CancelCallBack);
        }
    }

    private void DoPurchase(int deltaGem)
    {
        DoPurchase(deltaGem, null, null);
    }

    private void DoPurchase(int deltaGem, WalletManager.Callback OKCallBack, WalletManager.Callback CancelCallBack)
    {
        var orderCode = GetDeltaOrderCode(deltaGem);
        var unit = PurchaseManager.Instance().GetIAPUnit(orderCode);
        if (unit == null)
        {
            DebugLog.Error("Missing IAP Code-" + orderCode);
            return;
        }
        CallSysDialog param = null;
        // On the two platform types checked here, the order is placed at once with no confirmation
        // and no callbacks.
        if (HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.SelfTest || HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.FeiFan)
        {
            PurchaseOrderGem(orderCode);
        }
        else
        {
            param = new CallSysDialog();
            param.mText = GameMessageManager.Instance().GetString(1146);
            param.mOKText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1147), new[] {unit.mValue, unit.mDesc});
            param.mObject = orderCode;
            // Null callbacks stay null rather than being wrapped.
            param.mOKCallBack = OKCallBack == null ? null : new CallSysDialogCallBack(OKCallBack);
            param.mCancelCallBack = CancelCallBack == null ? null : new CallSysDialogCallBack(CancelCallBack);
            var dialog = (UipPurchaseConfirm)Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchaseConfirm));
            if (dialog)
            {
                dialog.SetupDialog(param);
            }
        }
    }

    private void NotifyExchangeGoldSuccess()
    {
        BeginNotify();
        for (var i = 0; i < mNotifyList.Count; i++)
            mNotifyList[i].OnExchangeGoldSuccess((int)mCurMoney);
        EndNotify();
    }

    private void NotifyExchangeGoldFailed()
    {
        BeginNotify();
        for (var i = 0; i < mNotifyList.Count; i++)
            mNotifyList[i].OnExchangeGoldFail();
        EndNotify();
    }

    private void NotifyGiveUPExchange()
    {
    }

    /// <summary>
    /// Prices a gold amount in gems: 0.0001 gem per gold up to 600000, a quadratic curve up to
    /// 4200000, then 0.0001 x 0.805 per gold. Negative input costs 0. Example: 1000000 gold gives
    /// about 97.83.
    /// </summary>
    private float Exchange(float deltaGold)
    {
        if (deltaGold < 0)
        {
            return 0f;
        }
        float value = 0;
        if (deltaGold <= EXCHANGE_LINE_A)
        {
            value = EXCHANGE_RATE_A * deltaGold;
        }
        else if (deltaGold > EXCHANGE_LINE_A && deltaGold < EXCHANGE_LINE_B)
        {
            value = ((EXCHANGE_RATE_B * deltaGold + EXCHANGE_RATE_C + EXCHANGE_RATE_D) * deltaGold ) * EXCHANGE_RATE_A;
        }
        else
        {
            value = EXCHANGE_RATE_A * deltaGold * EXCHANGE_RATE_E;
        }
        // Any fractional value gets 1 added, so the caller's int cast rounds up: 97.83 becomes
        // 98.83, then 98. Values without a fraction pass through unchanged.
        var floor = (int)value;
        if (value > floor)
        {
            value++;
        }
        return value;
    }

    /// <summary>
    /// Writes both balances and saves, whichever one changed.
    /// </summary>
    private void SaveMoney()
    {
        PlayerSettingsManager.Instance().SetUInt(WALLET_DATA_KEY, mCurMoney);
        PlayerSettingsManager.Instance().SetUInt(GEM_DATA_KEY, mCurGem);
        PlayerSettingsManager.Instance().Save();
    }

    private void LoadSaveData()
    {
        mCurMoney = PlayerSettingsManager.Instance().GetUInt(WALLET_DATA_KEY);
        mCurGem = PlayerSettingsManager.Instance().GetUInt(GEM_DATA_KEY);
    }

    private void BeginNotify()
    {
        mLockNotify = true;
    }

    /// <summary>
    /// Clears the lock before applying queued removals; each queued listener is removed once if it
    /// is still present.
    /// </summary>
    private void EndNotify()
    {
        mLockNotify = false;
        if (mPendingDelList.Count > 0)
        {
            for (var i = 0; i < mPendingDelList.Count; i++)
            {
                if (mNotifyList.Contains(mPendingDelList[i]))
                {
                    mNotifyList.Remove(mPendingDelList[i]);
                }
            }
            mPendingDelList.Clear();
        }
    }

    /// <summary>
    /// Reads every Exchange node into the table by actionId. A duplicate actionId makes
    /// Dictionary.Add throw, which aborts the constructor and therefore Instance().
    /// </summary>
    private void LoadExchangeData()
    {
        var xml = new ConfigXml(EXCHANGE_CONFIG_PATH);
        while (xml.FindChildNode("Exchange"))
        {
            var key = xml.GetChildAttrib_Int("actionId");
            var val = new ExchangeDataUnit();
            val.mExchangeGem = xml.GetChildAttrib_Int("gemCount");
            val.mDeltaGold = xml.GetChildAttrib_Int("goldCount");
            mExchangeDataDict.Add(key, val);
        }
    }
}
