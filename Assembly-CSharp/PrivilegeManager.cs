/*
 * Computes purchase costs and reward amounts from WalletManager's first-purchase and double-reward
 * status, and tells registered listeners about double-reward purchases. Race rewards depend on
 * CanDoubleReward, while sign-in rewards and prop prices depend on CanFristPurchase. Each amount
 * is scaled by a fixed multiplier and rounded with Mathf.RoundToInt. Listeners live in a list
 * guarded by a lock flag; unregistering during NotifyPurchaseDoubleReward goes to a pending list
 * that is applied when the notification ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

 
[Serializable]
public class PrivilegeManager
{
    static internal PrivilegeManager mInstance = null;
    
    /// <summary>
    /// These multipliers are floats, so fractional bonuses round: 1.5 on a base of 5 gives 7.5,
    /// which RoundToInt turns into 8, since it rounds halves to the even number.
    /// </summary>
    public const float RACE_REWARD_GOLD_ADDITION = 2f;
    
    public const float RACE_REWARD_DIAMOND_ADDITION = 1f;
    
    public const float RACE_REWARD_CHEST_ADDITION = 1f;
    
    public const float RACE_REWARD_PROP_ADDITION = 1f;

    public const float SIGN_REWARD_GOLD_ADDITION = 1f;

    public const float SIGN_REWARD_DIAMOND_ADDITION = 1f;

    public const float SIGN_REWARD_CHEST_ADDITION = 1f;

    public const float SIGN_REWARD_PROP_ADDITION = 2f;
    
    /// <summary>
    /// Holds each listener at most once, because RegisterNotify checks Contains first.
    /// </summary>
    private List<IDoubleReward> mNotifyList;
    
    /// <summary>
    /// Collects listeners unregistered while a notification runs; EndNotify removes them from the
    /// main list and then clears this list.
    /// </summary>
    private List<IDoubleReward> mPendingDelList;
    
    /// <summary>
    /// True only between BeginNotify and EndNotify inside NotifyPurchaseDoubleReward.
    /// </summary>
    private bool mLockNotify;
    
    static public PrivilegeManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new PrivilegeManager();
        }
        return mInstance;
    }

    public PrivilegeManager()
    {
        mNotifyList = new List<IDoubleReward>();
        
        mPendingDelList = new List<IDoubleReward>();
    }

    virtual public void Initialize()
    {
     
    }
    
    virtual public int CalculatePropPayment(int propType, int propPrice, int propCnt)
    {
        float additon = 1f;
        
        // Rounding happens after the multiply: price 7 for one prop at 0.8 gives 5.6, which is
        // returned as minus 6.
        if(!WalletManager.Instance().CanFristPurchase()) additon = 0.8f;
        
       // Prop costs come back negative; without a first purchase available they get 20% off: price
       // 50 times 3 gives minus 120.
       return 0 - Mathf.RoundToInt(propPrice * propCnt * additon);
    }
    
    virtual public int CalculateRaceReward(EAdditionReward rewardType, int baseReward)
    {
        int rewardReturn = 0;
        
        // Race bonuses apply only to players who can get double rewards; only gold is doubled, so
        // 75 gold gives 150.
        if(!WalletManager.Instance().CanDoubleReward()) rewardReturn = baseReward;
        else
        {
            // Reward types not listed fall to the default branch and pass through unchanged.
            switch(rewardType)
            {
                case EAdditionReward.AR_GoldCoin:
                    rewardReturn = Mathf.RoundToInt(baseReward * RACE_REWARD_GOLD_ADDITION);
                    break;
                    
                case EAdditionReward.AR_Diamond:
                    rewardReturn = Mathf.RoundToInt(baseReward * RACE_REWARD_DIAMOND_ADDITION);
                    break;
                    
                case EAdditionReward.AR_Chest:
                    rewardReturn = Mathf.RoundToInt(baseReward * RACE_REWARD_CHEST_ADDITION);
                    break;
                    
                case EAdditionReward.AR_Prop:
                    rewardReturn = Mathf.RoundToInt(baseReward * RACE_REWARD_PROP_ADDITION);
                    break;
                    
                default:
                    rewardReturn = baseReward;
                    break;
            }
        }
       
        return rewardReturn;
    }
    
    virtual public int CalculateSignReward(EAdditionReward rewardType, int baseReward)
    {
        int rewardReturn = 0;

        // Sign-in bonuses use the opposite test and apply only once first purchase is no longer
        // available; only props double.
        if(WalletManager.Instance().CanFristPurchase()) rewardReturn = baseReward;
        else
        {
            switch (rewardType)
            {
                case EAdditionReward.AR_GoldCoin:
                    rewardReturn = Mathf.RoundToInt(baseReward * SIGN_REWARD_GOLD_ADDITION);
                    break;

                case EAdditionReward.AR_Diamond:
                    rewardReturn = Mathf.RoundToInt(baseReward * SIGN_REWARD_DIAMOND_ADDITION);
                    break;

                case EAdditionReward.AR_Chest:
                    rewardReturn = Mathf.RoundToInt(baseReward * SIGN_REWARD_CHEST_ADDITION);
                    break;

                case EAdditionReward.AR_Prop:
                    rewardReturn = Mathf.RoundToInt(baseReward * SIGN_REWARD_PROP_ADDITION);
                    break;

                default:
                    rewardReturn = baseReward;
                    break;
            }
        }

        return rewardReturn;
    }
    
    /**
     * Notify Register
     */
    virtual public void RegisterNotify(IDoubleReward notify)
    {
        // Duplicates are ignored, so each listener is called once per notification.
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }
    
    virtual public void UnRegisterNotify(IDoubleReward notify)
    {
        // Removal during a notification is deferred so the loop over the list is not changed under
        // it.
        if (!mLockNotify)
        {
            if (mNotifyList.Contains(notify))
                mNotifyList.Remove(notify);
        }
        else
        {
            // A listener unregistered mid-notification still gets its call in that pass if it sits
            // later in the list, because its removal waits for EndNotify.
            if (!mPendingDelList.Contains(notify))
                mPendingDelList.Add(notify);
        }
    }

    virtual public void NotifyPurchaseDoubleReward(bool isFinished)
    {
        BeginNotify();
        
        // Listeners added during notification are reached in the same pass, since Count is
        // re-read.
        for (int i = 0; i < mNotifyList.Count; i++)
            mNotifyList[i].OnPurchaseDoubleReward(isFinished);

        EndNotify();
    }
	
	private void BeginNotify()
	{
		mLockNotify = true;
	}
	
	private void EndNotify()
	{
		// The lock is cleared before pending removals run, so later unregister calls remove
		// directly.
		mLockNotify = false;

		if (mPendingDelList.Count > 0)
		{
			// Pending entries that were never registered are skipped by the Contains test.
			for (int i = 0; i < mPendingDelList.Count; i++)
				if (mNotifyList.Contains(mPendingDelList[i]))
					mNotifyList.Remove(mPendingDelList[i]);

			mPendingDelList.Clear();
		}
	}
	
	virtual public void Main()
	{
	}
}
