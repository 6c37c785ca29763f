/*
 * Loads gem purchase entries from an XML config into a dictionary keyed by IAP code and serves
 * them to callers. The constructor only creates the empty dictionary, so Initialize must be called
 * before GetValidCfgList or GetGemCfgDic return anything.
 */
using UnityEngine;
using System; 
using System.Collections.Generic;


[Serializable]
public class GemCfgManager
{
    static internal GemCfgManager mInstance = null;

    readonly private string GEM_CFG_PATH = "config/GemCfg/GemCfg";
    
    protected Dictionary<uint, GemCfg> mGemCfgDic;
    
    public static GemCfgManager Instance()
    {
        if (mInstance == null)
		{
			mInstance = new GemCfgManager();
		}
		
		return mInstance;
	}
	
	public GemCfgManager()
	{
	    mGemCfgDic = new Dictionary<uint, GemCfg>();
	}
	
	virtual public void Initialize()
	{
	    LoadGemCfg();
	}
	
	virtual public List<GemCfg> GetValidCfgList()
	{
	    List<GemCfg> result = new List<GemCfg>();
	    
	    GemCfg unit;
	    
	    foreach(object temp in mGemCfgDic.Values)
	    {
	        unit = temp is GemCfg ? temp as GemCfg : default(GemCfg);
	        
	        // Only unlocked entries are returned, in the dictionary's enumeration order.
	        if(unit != null && unit.mState == EGemState.State_Unlock)
	        {
	            result.Add(unit);
	        }
	    }
	    
	    return result;
	}
	
	virtual public Dictionary<uint, GemCfg> GetGemCfgDic()
	{
	    // Returns the manager's own dictionary, so changes made by the caller affect later
	    // lookups.
	    return mGemCfgDic;
	}
	
	private void LoadGemCfg()
	{
	    ConfigXml xml = new ConfigXml(GEM_CFG_PATH);
	    
	    if(!xml.IsValid()) return;
		
		if(!xml.FindNode ("GEMCFG")) return;
		
		if(!xml.IntoNode ()) return;
		
		while(xml.FindNode("ELEM"))
		{
		    uint iap = xml.GetAttrib_UInt("iap", 0);
		    
		    uint state = xml.GetAttrib_UInt("state", 0);
		    
		    // An element with a zero or missing iap attribute, or with no child nodes, is skipped
		    // before any entry is made.
		    if(iap == 0 || !xml.IntoNode ()) continue;
		    
		    GemCfg cfg = new GemCfg();
		    
		    cfg.mIAPCode = iap;
		    
		    cfg.mState = (EGemState)state;
		    
		    if(xml.FindNode("Describe")) cfg.mDescribe = xml.GetData();
		    
		    if(xml.FindNode("PriceDesc")) cfg.mPriceDesc = xml.GetData();
		    
		    if(xml.FindNode("DecountDesc")) cfg.mDecountDesc = xml.GetData();
		    
		    if(xml.FindNode("DecountCnt")) cfg.mDecountCntDesc = xml.GetData();
		    
		    if(xml.FindNode("BGTexture")) cfg.mGemBgPath = xml.GetData();
		    
		    // Dictionary.Add throws on a duplicate IAP code, so a repeated code, or a second call
		    // to Initialize, stops loading with an exception.
		    mGemCfgDic.Add(cfg.mIAPCode, cfg);
		    
		    xml.OutNode();
		}

    }

	virtual public void Main()
	{
	}
}
