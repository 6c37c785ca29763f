/*
 * Keeps the latest promotion message pushed from the server and shows it in the promote page.
 * ShowPushUnit displays it at most once per instance, while GameShowPushUnit displays it on every
 * call. Both go through InternalShowPage, which falls back to a stock message when nothing was
 * received. OnPushOKClick opens the message's link for clickable dialogs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public class GamePusherManager
{
    static private GamePusherManager mInstance = null;
    
    private bool mShowPush = false;
    
    private G2C_PromoteMsg mPushUnit;

    private bool mCareerShowPush = false;
    
    static public GamePusherManager Instance()
    {
        if(mInstance == null)
        {
            mInstance = new GamePusherManager();
        }
        return mInstance;
    }
    
    virtual public void ReceivePushUnit(G2C_PromoteMsg unit)
    {
        // Replaces any earlier message; nothing here clears it.
        mPushUnit = unit;
    }
    
    virtual public void ShowPushUnit()
    {
        if(!mShowPush) InternalShowPage();
        
        // Set after the first call and not reset here, so later calls do nothing.
        mShowPush = true;
    }
    
    virtual public bool IsAutoShow()
    {
        return (mPushUnit != null && 1 == mPushUnit.ucSwitch);
    }
    
    virtual public void GameShowPushUnit()
    {
        InternalShowPage();
    }

	void InternalShowPage()
	{
        string content = null;
            
        int tag = 0;
        
        if(mPushUnit != null)
        {
            content = mPushUnit.GetContent();
            
            if(1 == mPushUnit.ucSwitch)
            {
                CallSysDialog cd = new CallSysDialog();
            
                cd.mTitle = mPushUnit.GetTitle();
                
                cd.mText = mPushUnit.GetContent();
                
                cd.mObject = mPushUnit.GetLink();
                
                cd.mOKCallBack = OnPushOKClick;

                cd.mCancelCallBack = OnPushCancelClick;
            
                // The tag stays 0 for dialog types other than 1 or 2, and also when ucSwitch is
                // not 1.
                switch(mPushUnit.ucDialogType)
                {
                    case 1:
                    {
                        tag = 0; //无点击
                    }
                    break;
                    
                    case 2:
                    {
                        tag = 1; //有点击
                    }
                    break;
                }
            }
        }
        else
        {
            content = GameMessageManager.Instance().GetString(1133);
        }
        
        UipPromotePage pp = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPromotePage)) as UipPromotePage;
        // The page is skipped when it cannot be found or is already visible, so repeated calls do
        // not stack it.
        if(pp && !pp.IsVisible())
        {
            pp.SetContent(content);
            
            pp.SetPageTag(tag);
            
            pp.ShowModal();
        }
	}
	
	virtual public bool OnPushOKClick(System.Object obj)
	{
	    // Only dialog type 2 with a non-empty link opens the website; returning true lets the
	    // dialog close either way.
	    if(mPushUnit != null && 2 == mPushUnit.ucDialogType && !string.IsNullOrEmpty(mPushUnit.GetLink()))
	    {
	        SystemCaller.Instance().OpenWebSite(mPushUnit.GetLink());
	    }
	    
	    return true;
	}
	
	private bool OnPushCancelClick(System.Object obj)
	{
	    return true;
	}

    virtual public void Main()
    {
    }
}
