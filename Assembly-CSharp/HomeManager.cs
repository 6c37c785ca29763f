/*
 * Tracks whether the home page should show a raid tip and reacts to raid notifications. Creating
 * the instance registers it with RaidManager as a listener, so the first Instance call subscribes
 * it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


[Serializable]
public class HomeManager : IRaidMatch
{
    static internal HomeManager mInstance = null;

    bool mShowRaidTip = false;
    
    static public HomeManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new HomeManager();
        }

        return mInstance;
    }
    
    public HomeManager()
    {
        RaidManager.Instance().RegisterNotify(this);
    }
    
    virtual public void SetShowRaidTip(bool status)
    {
        mShowRaidTip = status;
    }
    
    virtual public bool IsShowRaidTip()
    {
        return mShowRaidTip;
    }

    virtual public void UpdateRaidState(G2C_GetRaidInfo info, uint msgCode)
    {
        switch (msgCode)
        {
            case 1:
                break;

            case 1007:
                break;

            case 1009:
                break;
        }
    }

    virtual public void OnCountDownFinished()
    {
        // When the raid countdown ends, the flag is set before the home page, if loaded, is asked
        // to refresh its tip.
        SetShowRaidTip(true);
        
        UipHome hp = Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome)) as UipHome;
        if(hp) hp.ReFlashRaidTip();
    }

    virtual public void Main()
    {
    }
}
