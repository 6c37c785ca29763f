using UnityEngine;

[System.Serializable]
public class AchievementData 
{
	// the basic achievement data
    public uint mVictorCnt;         // victor game
    public uint mCoinPick;          // pick coins
    public uint mCoinPay;           // pay coins
    public uint mUnlockCarCnt;      // unlock car count
    public uint mChestPick;         // pick chest count
    public uint mN2OPick;           // pick N2O count
    public uint mUseShadowCnt;      // shadow prop count
    public uint mUseMissileCnt;     // missile prop count
    public uint mUnlockRoleCnt;     // unlock role count
    public uint mDiamondPay;        // pay diamond count

    /// <summary>
    /// Sets all ten counters back to zero. A new counter field must also be reset here.
    /// </summary>
    public virtual void Clear()
    {
        mVictorCnt      = 0;         // victor game
        mCoinPick       = 0;          // pick coins
        mCoinPay        = 0;           // pay coins
        mUnlockCarCnt   = 0;      // unlock car count
        mChestPick      = 0;         // pick chest count
        mN2OPick        = 0;           // pick N2O count
        mUseShadowCnt   = 0;      // shadow prop count
        mUseMissileCnt  = 0;     // missile prop count
        mUnlockRoleCnt  = 0;     // unlock role count
        mDiamondPay     = 0;        // pay diamond count
    }
};
