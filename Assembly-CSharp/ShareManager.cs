/*
 * Grants a once-per-day gold reward for sharing and tells registered listeners when it is granted.
 * A share is requested through SystemCaller with a message type number, and the platform result
 * arrives in OnShareBack. A "1" leads to DoReward, which checks the stored last-share day, pays,
 * saves today's date to player settings and notifies listeners. Listeners removed while the notify
 * loop runs are queued and removed once it ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ShareManager : Singleton<ShareManager>
{
    /// <summary>
    /// What a share tells of, the number the device's share takes: a story level or a quick race
    /// won (the race result), a gold match (its result), a rank match (its result).
    /// </summary>
    public enum ShareMessageType
    {
        StoryComplete = 1000,
        GoldComplete = 1001,
        QuickRaceComplete = 1002,
        GameComplete = 1003
    }

    private const string SHARE_DATE = "ShareDay";
    private const int SHARE_GOLD_REWARD = 100000;

    /// <summary>
    /// Short date string of the last rewarded share, loaded from player settings at construction;
    /// empty when none was saved.
    /// </summary>
    private string mLastShareDay;

    //通知列表
    private List<IShare> mNotifyList; 
    private List<IShare> mPendingDelList;
    private bool mLockNotify;

    public ShareManager()
    {
        mNotifyList = new List<IShare>();
        mPendingDelList = new List<IShare>();

        mLastShareDay = PlayerSettingsManager.Instance().GetString(SHARE_DATE, string.Empty);
    }

    public virtual void RegisterNotify(IShare notify)
    {
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    public virtual void UnRegisterNotify(IShare notify)
    {
        // While listeners are being notified the list is not touched, since removing from it
        // inside the index loop would shift later entries and skip one.
        if (!mLockNotify)
        {
            if (mNotifyList.Contains(notify))
                mNotifyList.Remove(notify);
        }
        else
        {
            if (!mPendingDelList.Contains(notify))
                mPendingDelList.Add(notify);
        }
    }

    public virtual bool IsShareToday()
    {
        return GetSignInDayInterval() == 0;
    }

    public virtual void ShareToWX(int pos)
    {
        SystemCaller.Instance().ShareToWX(pos);
    }

    public virtual void ShareToWX(ShareMessageType type)
    {
        ShareToWX((int)type);
    }

    public virtual int GetSignInDayInterval()
    {
        string lastDate = mLastShareDay;
        int dayInterval;
        if (string.IsNullOrEmpty(lastDate))
        {
            dayInterval = -1;
        }
        else
        {
            DateTime lastDateTime = DateTime.Parse(lastDate);
            DateTime today = DateTime.Parse(DateTime.Now.ToString("d"));
            // Both dates are parsed from current-culture short-date strings, so the result counts
            // whole calendar days. Shared yesterday gives 1, today gives 0, and never gives -1.
            dayInterval = (today - lastDateTime).Days;
        }
        return dayInterval;
    }

    /// <summary>
    /// 分享回调
    /// </summary>
    /// <param name="str"></param>
    public virtual void OnShareBack(string str)
    {
        if ("1" == str)
        {
            DoReward();
        }
    }

    private void DoReward()
    {
        // Only one reward per calendar day; a second successful share on the same day just shows
        // the already-shared message.
        if (IsShareToday())
        {
            //今天已经分享过了
            SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(10014));
        }
        else
        {
            WalletManager.Instance().MoneyAddition(SHARE_GOLD_REWARD);
            SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(10013), new int[] { SHARE_GOLD_REWARD }));

            mLastShareDay = DateTime.Now.ToString("d");
            PlayerSettingsManager.Instance().SetString(SHARE_DATE, mLastShareDay);
            PlayerSettingsManager.Instance().Save();

            // Listeners are notified after the date is saved, so IsShareToday already returns true
            // inside their callbacks.
            NotifyShareSuccess(); 
        }
    }


    private void NotifyShareSuccess()
    {
        BeginNotify();
        // Count is re-read on every pass, so a listener registered during the loop is also
        // notified in it.
        for (int l_i = 0; l_i < mNotifyList.Count; l_i++)
        {
            mNotifyList[l_i].OnShareSuccess();
        }
        EndNotify();
    }

    private void BeginNotify()
    {
        mLockNotify = true;
    }
    private void EndNotify()
    {
        mLockNotify = false;

        if (mPendingDelList.Count > 0)
        {
            for (int l_i = 0; l_i < mPendingDelList.Count; l_i++)
            {
                if (mNotifyList.Contains(mPendingDelList[l_i]))
                    mNotifyList.Remove(mPendingDelList[l_i]);
            }
            mPendingDelList.Clear();
        }
    }

    public virtual void Main()
    {
    }
}
