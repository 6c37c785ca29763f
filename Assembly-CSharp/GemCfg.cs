/*
 * Plain data for one gem purchase entry, filled from the gem XML config; each entry starts locked
 * with empty texts until it is loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public class GemCfg
{
    public uint mIAPCode = 0;
    
    public EGemState mState = EGemState.State_Lock;
    
    public string mDescribe = string.Empty;

    public string mPriceDesc = string.Empty;
    
    public string mDecountDesc = string.Empty;
    
    public string mDecountCntDesc = string.Empty;
    
    public string mGemBgPath = string.Empty;
}
