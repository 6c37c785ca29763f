/*
 * Holds the player's persistent progress as a lazily created singleton: prop counts, purchase
 * counters, chest count, play time, entry count and one-time gift-bag markers. All of these are
 * loaded from PlayerSettingsManager in the constructor and written back on change. Prop changes go
 * through PropAddition, which clamps, saves and notifies registered IPropertyUpdate listeners.
 * Both purchase popups record the chosen prop in mToBuyItem. PopBuyProp (money) then buys directly
 * through GotoBuyProp. PopBuyPropInGame (gems) opens a dialog whose callbacks buy, cancel, or
 * start an in-app order that InGamePurchaseResult completes.
 */
using UnityEngine;

[System.Serializable]
public class PlayerInfoManager
{
    private static PlayerInfoManager mInstance;
    /// <summary>
    /// Units granted per purchase. The in-game gem price is twice this (20), and the money price is
    /// this times the per-unit price.
    /// </summary>
    public const int BUY_PROP_COUNT = 10;
    /// <summary>
    /// Upper bound for each prop count, also used as the chest-count cap.
    /// </summary>
    public const int MAX_PROP = 99;
    private const string IS_FIRST_IN_GAME = "PlayerInfoManager_IsFirstInGame";
    private const string IS_ONCE_BUY_ITEM = "PlayerInfoManager_IsOnceBuyItem";
    private const string IS_PRESENT_INIT_GIFT = "PlayerInfoManager_IsPresentInitGift";
    private const string USER_PROP_COUNT = "PlayerInfoManager_User_Prop_Count";
    private const string ENTER_GAME_TIMES = "EnterTimeCount";
    private const string CHEST_COUNT = "ChestCount";
    private const string TOTAL_TIME = "TOTAL_TIME";
    private const string SPRING_BAG = "Spring_Bag";
    private const string NEW_BEE = "New_Bee";
    private const string ITEM_BAG = "Item_Bag";
    private const string HIGHCAR_BAG = "HighCar_Bag";
    private const string HIGHCAR2_BAG = "HighCar2_Bag";
    
    /// <summary>
    /// Listeners told about prop and chest changes. mPendingDelList holds unregistrations requested
    /// while mLockNotify is set; EndNotify applies them.
    /// </summary>
    private System.Collections.Generic.List<IPropertyUpdate> mNotifyList = new System.Collections.Generic.List<IPropertyUpdate>();
    private System.Collections.Generic.List<IPropertyUpdate> mPendingDelList = new System.Collections.Generic.List<IPropertyUpdate>();
    private bool mLockNotify;
    private bool mIsOnceBuyItem;
    private bool mIsFirstInGame = true;
    private bool mIsPresentInitGift = true;
    private int mSelectedPage;
    private int mAutoBuyProp;
    private int mSelectedFeetId;
    /// <summary>
    /// Gift-bag markers: a bag counts as still offered while its marker equals this initial value,
    /// and buying it stores 0. The constructor reads the stored value with the same default.
    /// </summary>
    private int mSpringBag = 226598;
    private int mNewBee = 217683;
    private int mItemBag = 121546;
    private int mHighCar = 159753;
    private int mHighCar2 = 151548;
    private int mEnterTimeCount;
    private int mChestCount;
    private bool mRemindSB;
    
    /// <summary>
    /// Prop counts keyed by the prop id as a decimal string, with the count also held as a string,
    /// e.g. "2" -&gt; "15".
    /// </summary>
    private System.Collections.Generic.Dictionary<string, string> mPropDict = new System.Collections.Generic.Dictionary<string, string>();
    private uint mAccBuyCount;
    private uint mAttackBuyCount;
    private uint mShadowBuyCount;
    private uint mShieldBuyCount;
    private uint mTotalTime;
    private float mLastTime;
    private bool mRemindItemBag = true;
    private bool mRemindCar = true;
    private bool mOrderBagConfirm = true;
    /// <summary>
    /// Prop id chosen in the current purchase popup; 0 means none.
    /// </summary>
    private int mToBuyItem;
    
    private PlayerInfoManager()
    {
        this.mIsFirstInGame = PlayerSettingsManager.Instance().GetBoolean(IS_FIRST_IN_GAME, true);
        this.mIsPresentInitGift = PlayerSettingsManager.Instance().GetBoolean(IS_PRESENT_INIT_GIFT, false);
        this.mIsOnceBuyItem = PlayerSettingsManager.Instance().GetBoolean(IS_ONCE_BUY_ITEM, false);
        // Seeds one "0" entry per EPropertyType value, keyed by its integer value, so the stored
        // dictionary read next has a default for every prop type.
        System.Array values = System.Enum.GetValues(typeof(EPropertyType));
        if (values != null)
        {
            for (int i = 0; i < values.Length; i++)
            {
                int key = System.Convert.ToInt32(values.GetValue(i));
                this.mPropDict.Add(key.ToString(), "0");
            }
        }
        this.mPropDict = PlayerSettingsManager.Instance().GetDictionary(USER_PROP_COUNT, this.mPropDict, true);
        this.mSpringBag = PlayerSettingsManager.Instance().GetInt(SPRING_BAG, 226598);
        this.mNewBee = PlayerSettingsManager.Instance().GetInt(NEW_BEE, 217683);
        this.mItemBag = PlayerSettingsManager.Instance().GetInt(ITEM_BAG, 121546);
        this.mHighCar = PlayerSettingsManager.Instance().GetInt(HIGHCAR_BAG, 159753);
        this.mHighCar2 = PlayerSettingsManager.Instance().GetInt(HIGHCAR2_BAG, 151548);
        this.mEnterTimeCount = PlayerSettingsManager.Instance().GetInt(ENTER_GAME_TIMES, 0);
        this.mChestCount = PlayerSettingsManager.Instance().GetInt(CHEST_COUNT, 0);
        // Purchase counters are stored under the enum member names, e.g. the counter for PropAcc
        // uses the key "PropAcc".
        this.mTotalTime = PlayerSettingsManager.Instance().GetUInt(TOTAL_TIME);
        this.mAccBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropAcc.ToString());
        this.mAttackBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropAttack.ToString());
        this.mShadowBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropShadow.ToString());
        this.mShieldBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropShield.ToString());
    }
    
    ///   
    ///   播放器信息管理类的单例方法   
    ///   如果实例不存在   
    ///   则生成该实例   
    ///   此后该方法将返回单例实例   
    ///     
    ///  <returns> 
    ///   PlayerInfoManager实例   
    ///  </returns>     
    public static PlayerInfoManager Instance()
    {
        if (mInstance == null)
            mInstance = new PlayerInfoManager();
        return mInstance;
    }
    
    
    
    /// <summary>
    /// Adds the seconds elapsed since the previous call and saves. mLastTime starts at 0, so the
    /// first call counts from startup. The float sum is truncated: with mTotalTime 100, mLastTime
    /// 10 and Time.time 22.7, the stored total becomes 112.
    /// </summary>
    public virtual  void  UpdateTotalTime()
    {
        this.mTotalTime = ((uint)(this.mTotalTime + (Time.time - mLastTime)));
        mLastTime = Time.time;
        PlayerSettingsManager.Instance().SetUInt(TOTAL_TIME, mTotalTime);
        PlayerSettingsManager.Instance().Save();
    }
    
    
    
    public virtual uint GetTotalTime()
    {
        return mTotalTime;
    }
    
    /// <summary>
    /// Returns the four purchase counters in the order Acc, Attack, Shadow, Shield, each capped at
    /// 255 to fit a byte, so a count of 300 becomes 255.
    /// </summary>
    public virtual byte[] GetBuyPropCount()
    {
        return new byte[]
        {
            (byte)((this.mAccBuyCount <= 255) ? this.mAccBuyCount : 255),
            (byte)((this.mAttackBuyCount <= 255) ? this.mAttackBuyCount : 255),
            (byte)((this.mShadowBuyCount <= 255) ? this.mShadowBuyCount : 255),
            (byte)((this.mShieldBuyCount <= 255) ? this.mShieldBuyCount : 255)
        };
    }
    
    
    
    public virtual uint GetChestCount()
    {
        return ((uint)this.mChestCount);
    }
    
    /// <summary>
    /// The guards compare with exactly 0 and exactly MAX_PROP: with 0 chests a negative add is
    /// ignored, and with 99 chests a positive add is ignored. Only positive additions feed the
    /// chest-pick achievement. Listeners receive property id 5 with the new count.
    /// </summary>
    public virtual void ChestAddition(int add)
    {
        var self = this;
        //无法减少宝箱数量
        if (this.mChestCount == 0 && 0 > add) return;
        //不可以添加宝箱
        if (MAX_PROP == this.mChestCount && 0 < add) return;
        this.mChestCount = (this.mChestCount + add);
        PlayerSettingsManager.Instance().SetInt(CHEST_COUNT, this.mChestCount);
        PlayerSettingsManager.Instance().Save();
        if (add > 0) 
            AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_ChestPick, ((uint)add));
        // While locked, any UnRegisterNotify made by a listener waits in mPendingDelList. This
        // keeps the list from shifting under the loop and skipping a listener.
        self.BeginNotify();
        for (int i = 0; i < this.mNotifyList.Count; i++)
        {
            this.mNotifyList[i].OnChangeProperty(5, this.mChestCount);
        }
        self.EndNotify();
    }
    
    
    
    /// <summary>
    /// Increments and stores the entry count; no Save call follows here.
    /// </summary>
    public virtual void UpdateEnterTimeCount()
    {
        PlayerSettingsManager.Instance().SetInt(ENTER_GAME_TIMES, (this.mEnterTimeCount = (this.mEnterTimeCount + 1)));
    }
    
    
    
    public virtual bool IsShowSB()
    {
        return mRemindSB;
    }
    
    /// <summary>
    /// Shows the spring-bag page only after the first session and while the bag is unbought. It
    /// then sets mRemindSB, which IsShowSB reports; that flag is not persisted.
    /// </summary>
    public virtual void ShowSBInGarage(int tag)
    {
        if (!this.GetIsFirstInGame() && this.IsSpringBag())
        {
            this.ShowSB(tag);
            mRemindSB = true;
        }
    }

    public virtual void ShowSBInGarage()
    {
        ShowSBInGarage(0);
    }
    
    /// <summary>
    /// Nothing happens if the UI manager returns no page of that type.
    /// </summary>
    public virtual void ShowSB(int tag)
    {
        UipNewYearGiftBag sbPage = (UipNewYearGiftBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipNewYearGiftBag));
        if (sbPage)
        {
            sbPage.SetPageTag(tag);
            sbPage.RefreshMask();
            sbPage.ShowModal();
        }
    }

    public virtual void ShowSB()
    {
        ShowSB(0);
    }
    
    /// <summary>
    /// Clamped to 255 to fit a byte, like GetBuyPropCount.
    /// </summary>
    public virtual byte GetEnterGameTimeCount()
    {
        return ((this.mEnterTimeCount <= 255) ? ((byte)this.mEnterTimeCount) : ((byte)255));
    }
	
    public virtual void SetSelectedFeet(int feetId)
    {
        this.mSelectedFeetId = feetId;
    }

    public virtual  int GetSelectedFeet()
    {
        return this.mSelectedFeetId;
    }
    
    
    
    public virtual bool IsSpringBag()
    {
        return this.mSpringBag == 226598;
    }
    
    /// <summary>
    /// Grants 5 of each prop 1-4 through PropAddition, which saves and notifies on every call. It
    /// then clears the marker so IsSpringBag turns false, and refreshes the home gift list if that
    /// page is showing.
    /// </summary>
    public virtual void  PurchaseSpringBag()
    {
        this.PropAddition(1, 5);
        this.PropAddition(2, 5);
        this.PropAddition(3, 5);
        this.PropAddition(4, 5);
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1007));
        this.mSpringBag = 0;
        
        PlayerSettingsManager.Instance().SetInt(SPRING_BAG, this.mSpringBag);
        UipHome home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if (home && home.IsVisible()) home.ReFlashGiftList();
    }
    
    
    
    public virtual bool IsItemBag()
    {
        return this.mItemBag == 121546;
    }
    
    /// <summary>
    /// Same flow as the spring bag with 30 of each prop. Clearing the marker ends IsItemBag, which
    /// also stops the item-bag reminder in the purchase popups.
    /// </summary>
    public virtual void  PurchaseItemBag()
    {
        this.PropAddition(1, 30);
        this.PropAddition(2, 30);
        this.PropAddition(3, 30);
        this.PropAddition(4, 30);
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1008));
        this.mItemBag = 0;
        
        PlayerSettingsManager.Instance().SetInt(ITEM_BAG, this.mItemBag);
        UipHome home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if (home && home.IsVisible()) home.ReFlashGiftList();
    }
    
    
    
    public virtual bool IsRemindItemBag()
    {
        return mRemindItemBag;
    }
    
    /// <summary>
    /// Opens the item-bag page if it is hidden and clears the reminder flag, so the popups show it
    /// at most once per run. Always returns true, which makes the popup callers stop right after
    /// showing it.
    /// </summary>
    public virtual bool RemindItemBag()
    {
        UipItemBag itemBag = (UipItemBag)Singleton<UiManager>.Instance().GetUiPage(typeof(UipItemBag));
        if (itemBag && !itemBag.IsVisible())
            itemBag.ShowModal();
        mRemindItemBag = false;
        return true;
    }
    
    /// <summary>
    /// Offered only while car 12005 is not owned and the marker is untouched; owning the car or
    /// claiming the gift hides it.
    /// </summary>
    public virtual bool IsHighCarBag2()
    {
        return !GarageManager.Instance().IsBuyCar(12005) && (this.mHighCar2 == 151548);
    }
    
    public virtual bool IsHighCarBag()
    {
        return !GarageManager.Instance().IsBuyCar(12003) && (this.mHighCar == 159753);
    }
    
    /// <summary>
    /// Unlocks car 12003, adds BUY_PROP_COUNT (10) of each prop, and clears the marker so
    /// IsHighCarBag becomes false.
    /// </summary>
    public virtual void  HighCarFreshGift()
    {
        GarageManager.Instance().AddBuyCar(12003);
        this.PropAddition(1, BUY_PROP_COUNT);
        this.PropAddition(2, BUY_PROP_COUNT);
        this.PropAddition(3, BUY_PROP_COUNT);
        this.PropAddition(4, BUY_PROP_COUNT);
        this.mHighCar = 0;
        PlayerSettingsManager.Instance().SetInt(HIGHCAR_BAG, this.mHighCar);
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1009));
        UipHome home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if (home && home.IsVisible()) home.ReFlashGiftList();
    }
    
    
    
    public virtual void  HighCar2FreshGift()
    {
        GarageManager.Instance().AddBuyCar(12005);
        this.PropAddition(1, 20);
        this.PropAddition(2, 20);
        this.PropAddition(3, 20);
        this.PropAddition(4, 20);
        this.mHighCar2 = 0;
        PlayerSettingsManager.Instance().SetInt(HIGHCAR2_BAG, this.mHighCar2);
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(10001));
        UipHome home = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
        if (home && home.IsVisible()) home.ReFlashGiftList();
    }   
    
    public virtual bool IsRemindCar()
    {
        return mRemindCar;
    }
    
    public virtual void ShowCarPage()
    {
        UipBuyNewCar buyCar = (UipBuyNewCar)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyNewCar));
        if (buyCar && !buyCar.IsVisible())
            buyCar.ShowModal();
    }

    public virtual void ShowHighCarPage(int tag)
    {
        UipGiftHighCar highCarpage = (UipGiftHighCar)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGiftHighCar));
        if (highCarpage && !highCarpage.IsVisible())
        {
            highCarpage.SetPageTag(tag);
            highCarpage.ShowModal();
        }
    }

    public virtual void ShowHighCarPage()
    {
        ShowHighCarPage(0);
    }

    public virtual bool IsConfirm()
    {
        return mOrderBagConfirm;
    }
    
    public virtual void ResetConfirmState()
    {
        mOrderBagConfirm = true;
    }
    
    /// <summary>
    /// The confirm flag is kept for IsConfirm until ResetConfirmState sets it back to true. The
    /// order itself goes through PurchaseManager with item id 20003.
    /// </summary>
    public virtual void OrderCarBag(bool confirm)
    {
        this.mOrderBagConfirm = confirm;
        PurchaseManager.Instance().OrderItem(20003);
    }
    
    public virtual void OrderHighCarBag(bool confirm)
    {
        this.mOrderBagConfirm = confirm;
        PurchaseManager.Instance().OrderItem(20004);
    }
    
    /// <summary>
    /// Like the item-bag reminder, this one-shot flag clears after the page is requested and is not
    /// persisted.
    /// </summary>
    public virtual void RemindCar()
    {
        this.ShowCarPage();
        mRemindCar = false;
    }

    public virtual bool IsNewBee()
    {
        return this.mNewBee == 217683;
    }

    public virtual void PurchaseNewbee()
    {
    }
    
    public virtual void RegisterNotify(IPropertyUpdate notify)
    {
        if (!this.mNotifyList.Contains(notify))
            this.mNotifyList.Add(notify);
    }
    
    /// <summary>
    /// While a notify loop runs, the removal is deferred to mPendingDelList instead of changing
    /// mNotifyList.
    /// </summary>
    public virtual void UnRegisterNotify(IPropertyUpdate notify)
    {
        if (!mLockNotify)
        {
            if (this.mNotifyList.Contains(notify))
                this.mNotifyList.Remove(notify);
        }
        else if (!this.mPendingDelList.Contains(notify))
            this.mPendingDelList.Add(notify);
    }
    

    private void BeginNotify()
    {
        mLockNotify = true;
    }
    
    /// <summary>
    /// Unlocks first, then removes every deferred listener still present and empties the pending
    /// list.
    /// </summary>
    private void EndNotify()
    {
        mLockNotify = false;
        if (this.mPendingDelList.Count > 0)
        {
            for (int i = 0; i < this.mPendingDelList.Count; ++i)
            {
                if (this.mNotifyList.Contains(this.mPendingDelList[i]))
                    this.mNotifyList.Remove(this.mPendingDelList[i]);
            }
            this.mPendingDelList.Clear();
        }
    }
    
    public virtual void SetSelectedPage(int pageId)
    {
        this.mSelectedPage = pageId;
    }
    
    public virtual int GetSelectedPage()
    {
        return this.mSelectedPage;
    }
    
    /// <summary>
    /// With doSave false only the in-memory flag changes, so the next launch reads the previously
    /// stored value.
    /// </summary>
    public virtual void SetIsFirstInGame(bool isFirstInGame, bool doSave)
    {
        var self = this;
        this.mIsFirstInGame = isFirstInGame;
        if (doSave)
        {
            PlayerSettingsManager.Instance().SetBoolean(IS_FIRST_IN_GAME, isFirstInGame);
            self.Save();
        }
    }
    
    public virtual bool GetIsFirstInGame()
    {
        return mIsFirstInGame;
    }
    
    /// <summary>
    /// Adds 250000 money and 5 of each prop 1-4, then records that the gift was given. The
    /// constructor reads this flag with default false.
    /// </summary>
    public virtual void PresentInitGift()
    {
        var self = this;
        WalletManager.Instance().MoneyAddition(250000);
        this.PropAddition(1, 5);
        this.PropAddition(2, 5);
        this.PropAddition(3, 5);
        this.PropAddition(4, 5);
        this.mIsPresentInitGift = true;
        PlayerSettingsManager.Instance().SetBoolean(IS_PRESENT_INIT_GIFT, this.mIsPresentInitGift);
        self.Save();
    }
    
    public virtual bool IsPresentInitGift()
    {
        return this.mIsPresentInitGift;
    }
    
    /// <summary>
    /// A missing key or an empty string yields 0. Otherwise the stored string is parsed with
    /// Convert.ToInt32, which throws on non-numeric text.
    /// </summary>
    public virtual int GetPropCount(int propId)
    {
        if (!this.mPropDict.ContainsKey(propId.ToString()))
            return (0);
        return ((this.mPropDict == null || string.IsNullOrEmpty(this.mPropDict[propId.ToString()])) ? 0 : System.Convert.ToInt32(this.mPropDict[propId.ToString()]));
    }
    
    public virtual bool PropAddition(int propId, int num)
    {
        var self = this;
        // For a consumption (negative num), ChanceEx.HitTarget gets the free-prop skill ratio
        // scaled by 1,000,000, so 0.25 becomes 250000. On a hit num becomes 0 and the count stays
        // as it was.
        if (num < 0) 
        {
            num = ChanceEx.HitTarget((int)(CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_FreeProp) * 1000000)) ? 0 : num;
        }
        int curCount = this.GetPropCount(propId);
        int total = curCount + num;
        // Clamps to 0..MAX_PROP: 95 + 10 gives 99, and 3 - 5 gives 0.
        if (0 > total) total = 0;
        if (MAX_PROP < total) total = MAX_PROP;
        total = total <= 0 ? 0 : total;
        if (this.mPropDict.ContainsKey(propId.ToString()))
            this.mPropDict[propId.ToString()] = total.ToString();
        else
            this.mPropDict.Add(propId.ToString(), total.ToString());
        // The whole dictionary is stored and saved on every change, before listeners receive the
        // new total for this prop id.
        PlayerSettingsManager.Instance().SetDictionary(USER_PROP_COUNT, this.mPropDict);
        self.Save();
        self.BeginNotify();
        for (int i = 0; i < this.mNotifyList.Count; ++i)
        {
            this.mNotifyList[i].OnChangeProperty(propId, total);
        }
        self.EndNotify();
        return (true);
    }
    
    public virtual void SetAutoBuyProp(int propType)
    {
        mAutoBuyProp = propType;
    }
    
    /// <summary>
    /// Ids 1-4 map to message ids 1011-1014. Any other id gives an empty name, which then appears
    /// as-is in toasts and dialog text.
    /// </summary>
    public virtual string GetPropName(int propId)
    {
        switch (propId)
        {
            case 1:
                return GameMessageManager.Instance().GetString(1011);
            case 2:
                return GameMessageManager.Instance().GetString(1012);
            case 3:
                return GameMessageManager.Instance().GetString(1013);
            case 4:
                return GameMessageManager.Instance().GetString(1014);
        }
        return string.Empty;
    }
    
    public virtual bool GetIsOnceBuyItem()
    {
        return this.mIsOnceBuyItem;
    }
    
    /// <summary>
    /// Counters for props 1-4 rise before the props are added. Other ids skip the counter but still
    /// set the first-purchase flag, feed task data and add props. Task data is credited both under
    /// the prop id and under id 6. The result is PropAddition's, which is always true.
    /// </summary>
    public virtual bool BuyItem(int propId, int num)
    {
        var self = this;
        //先记录不成功也记录
        switch (propId)
        {
            case 1:
                PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropAcc.ToString(), ++mAccBuyCount);
                break;
            case 2:
                PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropAttack.ToString(), ++mAttackBuyCount);
                break;
            case 3:
                PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropShadow.ToString(), ++mShadowBuyCount);
                break;
            case 4:
                PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropShield.ToString(), ++mShieldBuyCount);
                break;
        }
        if (!this.mIsOnceBuyItem)
        {
            this.mIsOnceBuyItem = true;
            PlayerSettingsManager.Instance().SetBoolean(IS_ONCE_BUY_ITEM, this.mIsOnceBuyItem);
            self.Save();
        }
        //增加购买道具的统计
        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Buy, propId, ((uint)num));
        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Item_Buy, 6, ((uint)num));
        return this.PropAddition(propId, num);
    }
    
    /// <summary>
    /// Completes an in-app order begun by GotoPurchaseInGame. If a prop was stored in mAutoBuyProp,
    /// it spends 20 gems, buys 10 of that prop, shows a toast, clears both pending ids and resumes.
    /// Returns false in every case.
    /// </summary>
    public virtual bool InGamePurchaseResult()
    {
        if (this.mAutoBuyProp != 0)
        {
            string propName = this.GetPropName(this.mAutoBuyProp);
            WalletManager.Instance().GemAddition(-PlayerInfoManager.BUY_PROP_COUNT*2);
            this.BuyItem(this.mAutoBuyProp, PlayerInfoManager.BUY_PROP_COUNT);
            this.mAutoBuyProp = 0;
            string message = StringEx.ComposeString(GameMessageManager.Instance().GetString(1015), PlayerInfoManager.BUY_PROP_COUNT, propName);
            SystemCaller.Instance().CreateToast(message, 3);
            this.SetToBuyItem(0);
            Singleton<PauseManager>.Instance().Resume();
        }
        return false;
    }
    
    public virtual void OrderItemBag(bool confirm)
    {
        this.mOrderBagConfirm = confirm;
        PurchaseManager.Instance().OrderItem(20002);
    }

    /// <summary>
    /// Pauses only while a game mode is active and backing out is allowed. The gem price of 20
    /// matches the 2 gems per unit that GotoBuyPropInGame spends.
    /// </summary>
    public virtual void PopBuyPropInGame(int propType)
    {
        if (propType == 0) return;
        if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying && Singleton<GameCtrlManager>.Instance().IsCanBack()) Singleton<PauseManager>.Instance().Pause();
        SetToBuyItem(propType);
        // The item-bag offer replaces the buy dialog at most once per run. It appears only for a
        // player who has bought an item before and still lacks the bag.
        if(PlayerInfoManager.Instance().IsRemindItemBag() && PlayerInfoManager.Instance().IsItemBag() && PlayerInfoManager.Instance().GetIsOnceBuyItem())
            if(PlayerInfoManager.Instance().RemindItemBag())
                return;
        int price = 20;
        string propName = PlayerInfoManager.Instance().GetPropName(propType);
        string appleActive = string.Empty;
        string cnActive = string.Empty;
        CallSysDialog call = new CallSysDialog();
        call.mObject = propType;
        bool syncTask = false;
        UipBuyItems buyItemPage = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems));
        // The purchase is refused when it would pass MAX_PROP, e.g. 90 owned + 10 = 100 > 99, and
        // a toast is shown instead.
        if (PlayerInfoManager.Instance().GetPropCount(propType) + PlayerInfoManager.BUY_PROP_COUNT > MAX_PROP)
        {
            SystemCaller.Instance().CreateToast("您已经拥有太多【" + propName + "】道具，无法继续购买，请购买其他道具", 2, 3000);
        }
        else if ((int)WalletManager.Instance().GetCurrentGem() >= price)
        {
            // With enough gems, OK in the confirm dialog spends them through GotoBuyPropInGame.
            // Cancel in either dialog resumes play and clears mToBuyItem.
            call.mTitle = GameMessageManager.Instance().GetString(1089);
            call.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1148), BUY_PROP_COUNT, propName, price, WalletManager.Instance().GetCurrentGem(), cnActive);
            call.mOKText = GameMessageManager.Instance().GetString(1091);
            call.mCancelText = GameMessageManager.Instance().GetString(1066);
            call.mOKCallBack = GotoBuyPropInGame;
            call.mCancelCallBack = OnPauseGameCancelBuyInGame;
            if (buyItemPage && !buyItemPage.IsVisible())
                buyItemPage.CreateWindow(call, syncTask, 0);
        }
        else
        {
            // With too few gems, the dialog offers IAP unit 10001, and OK hands the prop to
            // GotoPurchaseInGame. If that unit is not found, no dialog opens.
            IAPCodeUnit iapUnit = PurchaseManager.Instance().GetIAPUnit(10001);
            if (null == iapUnit) return;
            call.mTitle = GameMessageManager.Instance().GetString(1149);
            call.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1150), price, appleActive);
            call.mOKText = GameMessageManager.Instance().GetString(1115);
            call.mCancelText = GameMessageManager.Instance().GetString(1066);
            call.mExText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1147), iapUnit.mValue, iapUnit.mDesc);
            call.mExOperatorType = EIAPAction.PurchaseGem_Meal_A;
            call.mOKCallBack = GotoPurchaseInGame;
            call.mCancelCallBack = OnPauseGameCancelBuyInGame;
            syncTask = true;
            if (buyItemPage && !buyItemPage.IsVisible())
                buyItemPage.CreateWindow(call, syncTask, 0);
        }
    }

    /// <summary>
    /// Money version. Returns false for an unknown prop, a shown item-bag reminder, or too little
    /// money, which starts TryExchangeGold. Returns true after the cap toast or a purchase.
    /// </summary>
    public virtual bool PopBuyProp(int propType)
    {
        if (propType == 0) return false;
        if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying && Singleton<GameCtrlManager>.Instance().IsCanBack()) Singleton<PauseManager>.Instance().Pause();
        SetToBuyItem(propType);
        if(PlayerInfoManager.Instance().IsRemindItemBag() && PlayerInfoManager.Instance().IsItemBag() && PlayerInfoManager.Instance().GetIsOnceBuyItem())
            if(PlayerInfoManager.Instance().RemindItemBag())
                return false;
        int itemPrice = 0;
        string propName = PlayerInfoManager.Instance().GetPropName(propType);
        switch (propType)
        {
            case 1:
                itemPrice = 20000;
                break;
            case 2:
                itemPrice = 20000;
                break;
            case 3:
                itemPrice = 20000;
                break;
            case 4:
                itemPrice = 20000;
                break;
            default:
                return false;
        }
        int price = 0;
        string appleActive = string.Empty;
        string cnActive = string.Empty;
        // The per-unit price 20000 times 10 gives 200000. When CanFristPurchase is false the total
        // is 80% of that, i.e. 160000.
        if (!WalletManager.Instance().CanFristPurchase())
        {
            price = Mathf.RoundToInt(itemPrice * PlayerInfoManager.BUY_PROP_COUNT * 0.8f);
        }
        else
        {
            price = itemPrice * PlayerInfoManager.BUY_PROP_COUNT;
            appleActive = GameMessageManager.Instance().GetString(1086);
            cnActive = GameMessageManager.Instance().GetString(1087);
        }

        CallSysDialog call = new CallSysDialog();
        call.mObject = propType;
        bool syncTask = false;
        UipBuyItems buyItemPage = (UipBuyItems)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBuyItems));
        if (PlayerInfoManager.Instance().GetPropCount(propType) + PlayerInfoManager.BUY_PROP_COUNT > MAX_PROP)
        {
            SystemCaller.Instance().CreateToast("您已经拥有太多【" + propName + "】道具，无法继续购买，请购买其他道具", 2, 3000);
            return true;
        }
        else if ((int)WalletManager.Instance().GetCurrMoney() >= price)
        {
            // This price only decides affordability. GotoBuyProp computes the actual charge
            // through PrivilegeManager and buys without a dialog.
            this.GotoBuyProp(propType);
        }
        else
        {
            WalletManager.Instance().TryExchangeGold(price);
            return false;
        }
        return (true);
    }

    /// <summary>
    /// Ignores obj and buys the prop held in mToBuyItem, spending BUY_PROP_COUNT*2 = 20 gems.
    /// </summary>
    private bool GotoBuyPropInGame(object obj)
    {
        int buyP = this.GetToBuyItem();
        string propName = PlayerInfoManager.Instance().GetPropName(buyP);
        WalletManager.Instance().GemAddition(-PlayerInfoManager.BUY_PROP_COUNT*2);
        PlayerInfoManager.Instance().BuyItem(buyP, PlayerInfoManager.BUY_PROP_COUNT);
        SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(1095), BUY_PROP_COUNT, propName));
        Singleton<PauseManager>.Instance().Resume();
        SetToBuyItem(0);
        return true;
    }

    private bool GotoBuyProp(object obj)
    {
        int	buyP = System.Convert.ToInt32(obj);
        int itemPrice = 0;
        string propName = this.GetPropName(buyP);
        switch (buyP)
        {
            case 1:
                itemPrice = 20000;
                break;
            case 2:
                itemPrice = 20000;
                break;
            case 3:
                itemPrice = 20000;
                break;
            case 4:
                itemPrice = 20000;
                break;
            default:
                return false;
        }
        // The amount from CalculatePropPayment goes unchanged into MoneyAddition, so its sign
        // decides whether money is taken.
        int realPaymentAmount = PrivilegeManager.Instance().CalculatePropPayment(buyP, itemPrice, PlayerInfoManager.BUY_PROP_COUNT);
        WalletManager.Instance().MoneyAddition(realPaymentAmount);
        PlayerInfoManager.Instance().BuyItem(buyP, PlayerInfoManager.BUY_PROP_COUNT);
        SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(1095), BUY_PROP_COUNT, propName));
        Singleton<PauseManager>.Instance().Resume();
        SetToBuyItem(0);
        return true;
    }
    
    /// <summary>
    /// Only records the prop for InGamePurchaseResult and starts money order 10001; the pause is
    /// not lifted here.
    /// </summary>
    private bool GotoPurchaseInGame(object obj)
    {
        int p = System.Convert.ToInt32(obj);
        PlayerInfoManager.Instance().SetAutoBuyProp(p);
        WalletManager.Instance().PurchaseOrderMoney(10001);
        return true;
    }

    private bool GotoPurchase(object obj)
    {
        return true;
    }

    private bool OnPauseGameCancelBuyInGame(object obj)
    {
        Singleton<PauseManager>.Instance().Resume();
        SetToBuyItem(0);
        return true;
    }

    /// <summary>
    /// Unlike the in-game variant, leaves mToBuyItem unchanged.
    /// </summary>
    private bool OnPauseGameCancelBuy(object obj)
    {
        Singleton<PauseManager>.Instance().Resume();
        return true;
    }
    
    public virtual void SetToBuyItem(int id)
    {
        this.mToBuyItem = id;
    }
    
    public virtual int GetToBuyItem()
    {
        return (this.mToBuyItem);
    }
    
    private void Save()
    {
        PlayerSettingsManager.Instance().Save();
    }
    
    
    public virtual void Main() {}
}
