/*
 * Keeps the player's achievement counters in a lazily created shared instance and reports changed
 * counters to AchievementManager. IncAndSyncAchieveData reads the current count through
 * GetAchieveDataByType, adds the increment and hands the sum to SyncAchieveData, which stores it
 * and notifies the manager. InitAchieveData stores a value without notifying, which suits loading
 * saved counts. Types without a case are ignored on write and read back as zero.
 */
using UnityEngine;

[System.Serializable]
public class AchievementCollector
{
	/// <summary>
	/// Set by the first Instance call. The constructor is public, so separately built collectors
	/// keep their own counters and are not this shared one.
	/// </summary>
	private static AchievementCollector mInstance = null;
	/// <summary>
	/// GetAchieveData returns this object itself, so writes made through it change the counters
	/// without any notification.
	/// </summary>
	protected AchievementData 			mPlayerAchivData;
	public AchievementCollector() 		{ mPlayerAchivData = new AchievementData(); }
	public static AchievementCollector Instance()
	{
		if (mInstance == null)
			mInstance = new AchievementCollector();
		return mInstance;
	}
    public virtual void Initialize() {}
	// inc the achive data
	public virtual void IncAndSyncAchieveData( EAchvDataType type, uint incData )
	{
		// Example: with 40 coins picked and incData 5, 45 is stored and reported. In the default
		// unchecked context a sum above uint.MaxValue wraps around.
		SyncAchieveData(type, GetAchieveDataByType(type) + incData);
	}
	public virtual void SyncAchieveData( EAchvDataType type, uint data )
	{
		// Each case overwrites one counter and then passes the stored value to
		// AchievementManager.OnSyncAchiveData. A type with no case, such as DT_None, changes
		// nothing and sends nothing.
		switch (type)
		{
		case EAchvDataType.DT_Victor:
			mPlayerAchivData.mVictorCnt = data;
			AchievementManager.Instance().OnSyncAchiveData(type, mPlayerAchivData.mVictorCnt);
			break;
		case EAchvDataType.DT_CoinPick:
			mPlayerAchivData.mCoinPick = data;
			AchievementManager.Instance().OnSyncAchiveData(type, mPlayerAchivData.mCoinPick);
			break;
		case EAchvDataType.DT_CoinPay:
			mPlayerAchivData.mCoinPay  = data;
			AchievementManager.Instance().OnSyncAchiveData(type, mPlayerAchivData.mCoinPay);
			break;
		case EAchvDataType.DT_UnlockCarCnt:
			mPlayerAchivData.mUnlockCarCnt = data;
			AchievementManager.Instance().OnSyncAchiveData(type, mPlayerAchivData.mUnlockCarCnt);
			break;
		case EAchvDataType.DT_ChestPick:
			mPlayerAchivData.mChestPick = data;
			AchievementManager.Instance().OnSyncAchiveData(type, mPlayerAchivData.mChestPick);
			break;
		case EAchvDataType.DT_N2OPick:
			mPlayerAchivData.mN2OPick = data;
			AchievementManager.Instance().OnSyncAchiveData(type, mPlayerAchivData.mN2OPick);
			break;
		case EAchvDataType.DT_UseShadowCnt:
			mPlayerAchivData.mUseShadowCnt = data;
			AchievementManager.Instance().OnSyncAchiveData(type, mPlayerAchivData.mUseShadowCnt);
			break;
		case EAchvDataType.DT_UseMissileCnt:
			mPlayerAchivData.mUseMissileCnt = data;
			AchievementManager.Instance().OnSyncAchiveData(type, mPlayerAchivData.mUseMissileCnt);
			break;
		case EAchvDataType.DT_UnlockRoleCnt:
			mPlayerAchivData.mUnlockRoleCnt = data;
			AchievementManager.Instance().OnSyncAchiveData(type, mPlayerAchivData.mUnlockRoleCnt);
			break;
		case EAchvDataType.DT_DiamondPay:
			mPlayerAchivData.mDiamondPay = data;
			AchievementManager.Instance().OnSyncAchiveData(type, mPlayerAchivData.mDiamondPay);
			break;
		}
	}
    public virtual void InitAchieveData(EAchvDataType type, uint data)
    {
        // Uses the same type-to-field mapping as SyncAchieveData, but the manager is not told, so
        // it hears nothing of values set here.
        switch (type)
        {
            case EAchvDataType.DT_Victor:
                mPlayerAchivData.mVictorCnt = data;
                break;
            case EAchvDataType.DT_CoinPick:
                mPlayerAchivData.mCoinPick = data;
                break;
            case EAchvDataType.DT_CoinPay:
                mPlayerAchivData.mCoinPay = data;
                break;
            case EAchvDataType.DT_UnlockCarCnt:
                mPlayerAchivData.mUnlockCarCnt = data;
                break;
            case EAchvDataType.DT_ChestPick:
                mPlayerAchivData.mChestPick = data;
                break;
            case EAchvDataType.DT_N2OPick:
                mPlayerAchivData.mN2OPick = data;
                break;
            case EAchvDataType.DT_UseShadowCnt:
                mPlayerAchivData.mUseShadowCnt = data;
                break;
            case EAchvDataType.DT_UseMissileCnt:
                mPlayerAchivData.mUseMissileCnt = data;
                break;
            case EAchvDataType.DT_UnlockRoleCnt:
                mPlayerAchivData.mUnlockRoleCnt = data;
                break;
            case EAchvDataType.DT_DiamondPay:
                mPlayerAchivData.mDiamondPay = data;
                break;
        }
    }
	public virtual uint GetAchieveDataByType( EAchvDataType type)
	{
		// Mirrors the write mapping. Unmapped types fall to the final return of 0, so incrementing
		// them starts from 0 and still stores nothing.
		switch (type)
		{
		case EAchvDataType.DT_Victor:
			return mPlayerAchivData.mVictorCnt;
		case EAchvDataType.DT_CoinPick:
			return mPlayerAchivData.mCoinPick;
		case EAchvDataType.DT_CoinPay:
			return mPlayerAchivData.mCoinPay;
		case EAchvDataType.DT_UnlockCarCnt:
			return mPlayerAchivData.mUnlockCarCnt;
		case EAchvDataType.DT_ChestPick:
			return mPlayerAchivData.mChestPick;
		case EAchvDataType.DT_N2OPick:
			return mPlayerAchivData.mN2OPick;
		case EAchvDataType.DT_UseShadowCnt:
			return mPlayerAchivData.mUseShadowCnt;
		case EAchvDataType.DT_UseMissileCnt:
			return mPlayerAchivData.mUseMissileCnt;
		case EAchvDataType.DT_UnlockRoleCnt:
			return mPlayerAchivData.mUnlockRoleCnt;
		case EAchvDataType.DT_DiamondPay:
			return mPlayerAchivData.mDiamondPay;
		default:
			break;
		}
        return 0;
	}
    public virtual AchievementData GetAchieveData() { return mPlayerAchivData; }
    /// <summary>
    /// SaveAchieveData, like Initialize, is empty here; because both are virtual, a subclass can
    /// supply the behaviour.
    /// </summary>
    public virtual void SaveAchieveData() { }
    public virtual void Main() { }
};
