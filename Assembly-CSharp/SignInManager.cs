/*
 * Tracks a daily sign-in streak in player settings: the last sign-in date as a short date string
 * and the count of consecutive days. Interval checks compare that date with today, and reset the
 * streak to 0 when there is no saved date or when a day was missed. Reward pays gold and a random
 * prop scaled by the streak day.
 */
using UnityEngine;
using System;

[Serializable]
public class SignInManager
{
    private static SignInManager mInstance;
    public static SignInManager Instance()
    {
        if (mInstance == null)
            mInstance = new SignInManager();
        return mInstance;
    }

    private readonly string SERIES_SIGNIN;  //连续签到天数
    private readonly string LAST_SIGIN_DAY; //上次签到的日期

    public SignInManager()
    {
        SERIES_SIGNIN = "SIGIN";
        LAST_SIGIN_DAY = "Days";
    }

    public virtual void SetSeries(int val)
    {
        PlayerSettingsManager.Instance().SetInt(SERIES_SIGNIN, val);
    }

    public virtual int GetSeries()
    {
        return PlayerSettingsManager.Instance().GetInt(SERIES_SIGNIN, 0);
    }

    public virtual void SetSiginDay()
    {
        PlayerSettingsManager.Instance().SetString(LAST_SIGIN_DAY, DateTime.Now.ToString("d"));
        // Increments without checking the gap; the streak is only reset by IsSeries or by a
        // missing date in GetSignInDayInterval.
        SetSeries(GetSeries() + 1);
    }

    public virtual string GetLastSiginDay()
    {
        return PlayerSettingsManager.Instance().GetString(LAST_SIGIN_DAY, string.Empty);
    }

    public virtual int GetSignInDayInterval()
    {        
        string lastDate = GetLastSiginDay();
        int dayInterval;
        if (string.IsNullOrEmpty(lastDate))
        {
            // Reading the interval has a side effect: with no saved date the streak is cleared.
            SetSeries(0);
            dayInterval = -1;
        }
        else
        {
            DateTime lastDateTime = DateTime.Parse(lastDate);
            DateTime today = DateTime.Parse(DateTime.Now.ToString("d"));
            dayInterval = (today - lastDateTime).Days;
        }
        return dayInterval;
    }

    public virtual bool IsTodaySignin()
    {
        int dayInterval = GetSignInDayInterval();
        return dayInterval == 0;
    }

    public virtual bool IsSeries()
    {
        int dayInterval = GetSignInDayInterval();
        bool ret;
        // Signing in today or yesterday keeps the streak; any other gap, including -1 for never,
        // clears it.
        if (dayInterval == 1 || dayInterval == 0)
        {
            ret = true;
        }
        else
        {
            SetSeries(0);
            ret = false;
        }
        return ret;
    }

    /// <summary>
    /// 今日签到奖励
    /// </summary>
    /// <param name="mul"></param>
    public virtual void Reward(int mul)
    {
        // 金币 = 10000 + 2500 （n-1）
        int gold = 10000 + 2500 * (mul - 1);
        // Holds the prop count, not a day interval: twice mul before privilege bonuses. Example:
        // mul 3 gives 10000 + 2500 * 2 = 15000 gold and 6 props.
        int dayInterval = 2 * mul;
        int propId = PropFactory.GetPropID(UnityEngine.Random.Range(0.0f, 1.0f));

        //+特权
        gold = PrivilegeManager.Instance().CalculateSignReward(EAdditionReward.AR_GoldCoin, gold);
        dayInterval = PrivilegeManager.Instance().CalculateSignReward(EAdditionReward.AR_Prop, dayInterval);
        
        //奖励
        WalletManager.Instance().MoneyAddition(gold);
        PlayerInfoManager.Instance().PropAddition(propId, dayInterval);

        //提示
        SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(1051), new object[] { gold, PlayerInfoManager.Instance().GetPropName(propId), dayInterval }));
    }

    public virtual void Main()
    {
    }
}
