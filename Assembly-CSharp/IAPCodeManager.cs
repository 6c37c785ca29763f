/*
 * Data types for in-app purchase codes and orders, plus parsing of a purchase result string into
 * order and trade ids. IAPPair accepts a result only when an order id is present and the trade id
 * differs from its failure constant.
 */
using System.Collections.Generic;
using System;

using UnityEngine;


[Serializable]
public class IAPCodeUnit
{
    public string mCode;
    public string mPlatformCode;
    
    public int mAction;
    
    public string mValue;
    
    public string mDesc;
    
    public int mVal;
    
    public int mGiveCoin;
    
    public int mGiveGem;
}

[Serializable]
public class OrderUnit
{
    public IAPCodeUnit mUnit;
    
    public int mOrderType;
    
    virtual public void SetUnit(IAPCodeUnit unit)
    {
        // Copies into a new unit so later changes to the source's fields do not reach this order;
        // mVal, mGiveCoin and mGiveGem are not copied and stay 0.
        mUnit = new IAPCodeUnit();
        
        mUnit.mCode = unit.mCode;
        
        mUnit.mPlatformCode = unit.mPlatformCode;
        
        mUnit.mAction = unit.mAction;
        
        mUnit.mValue = unit.mValue;
        
        mUnit.mDesc = unit.mDesc;
    }
}

[Serializable]
public class IAPPair
{
    public const string DEFAULT_FAILED_CODE = "00000000000000000000";
    
    public string mOrderId;
    
    public string mTradeId;
    
    public IAPPair(string str)
    {
        mOrderId = string.Empty;
        
        mTradeId = string.Empty;

        //Prase Strings
        string[] vals = str.Split('@');
        // The string is split at '@': "A@B@C" gives order A and trade B, and input with no '@'
        // leaves both empty.
        if (vals == null || vals.Length < 2) return;

        mOrderId = vals[0];
        
        mTradeId = vals[1];
    }
    
    virtual public bool IsVaild()
    {
        bool returnVal = !string.IsNullOrEmpty(mOrderId);
        
        return returnVal ? mTradeId != DEFAULT_FAILED_CODE : returnVal;
    }
}

[Serializable]
public class IAPOrderCode
{
    public string mTargetCode;
    
    public int mOrderType;
    
    public bool mOrdered;
    
    bool bg;
    
    public IAPOrderCode()
    {
        if(bg) return;
        
        mTargetCode = string.Empty;
        
        bg = true;
    }
    
    public IAPOrderCode(IAPOrderCode other)
    {
        if(!bg)
        {
            mTargetCode = string.Empty;

            bg = true;
        }

        mTargetCode = other.mTargetCode;

        mOrderType = other.mOrderType;

        mOrdered = other.mOrdered;
    }
}
