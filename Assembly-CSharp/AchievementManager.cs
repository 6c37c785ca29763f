/*
 * Keeps the player's achievements: config read from XML fills mAchivCfgDic, mPlayerAchivBag gets
 * one progress entry per config, and saved player settings then restore state and counts.
 * Initialize must keep this order because LoadAchievement only updates entries already in the bag.
 * Progress arrives through OnSyncAchiveData, which finishes unlocked achievements whose count
 * reaches their total. OnAchieveAccepted pays gold and gems and unlocks the next achievement in
 * the chain. Registered IAchievement listeners hear of finishes and accepts, removals requested
 * during a notification are deferred until it ends, and a flag set on finish tells the UI to pop
 * the achievement page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AchievementManager{
	/// <summary>
	/// Created lazily on the first Instance call.
	/// </summary>
	private static AchievementManager mInstance = null;
	protected Dictionary<uint, AchievementCfg> mAchivCfgDic = new Dictionary<uint, AchievementCfg>();
	protected Dictionary<uint, Achievement> mPlayerAchivBag = new Dictionary<uint, Achievement>();
	protected List<IAchievement> mNotifyList = new List<IAchievement>();
	readonly string ACHIEVEMENT_DATA_KEY = "AchivData";
	readonly string ACHIV_CFG_PATH = "config/AchievementSys/AchievementCfg";
	protected List<IAchievement> mPendingDelList = new List<IAchievement>();
	/// <summary>
	/// True between BeginNotify and EndNotify, while mNotifyList is being iterated.
	/// </summary>
	protected bool mLockNotify;
	protected bool mCheckAchivIsFinished = false;

	public AchievementManager()
	{
	}
	
	public static AchievementManager Instance()
	{
		if (mInstance == null)
			mInstance = new AchievementManager();
		return mInstance;
	}
	
	public virtual void Initialize()
	{
		LoadAchivCfg();
		InitAchivBag();
		LoadAchievement();
	}

	public virtual void RegisterNotify(IAchievement notify)
	{
		if (!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);
	}
	
	public virtual void UnRegisterNotify(IAchievement notify)
	{
		// While a notification loop is running, removal is queued in mPendingDelList and applied
		// by EndNotify, so the list does not change under the loop.
		if (!mLockNotify)
		{
			if (mNotifyList.Contains(notify))
				mNotifyList.Remove(notify);
		}
		else	// have to remove it later
		{
			if (!mPendingDelList.Contains(notify))
				mPendingDelList.Add(notify);
		}
	}
	
	public virtual AchievementCfg GetAchivCfg(uint id)
	{
		return mAchivCfgDic.ContainsKey(id) ? mAchivCfgDic[id] : null;
	}
	
	public virtual Achievement GetAchivFromBag(uint id)
	{
		return mPlayerAchivBag.ContainsKey(id) ? mPlayerAchivBag[id] : null;
	}

	public virtual void OnSyncAchiveData(EAchvDataType type, uint data)
	{
		// Every achievement of this type receives the same count; only Unlock ones can move to
		// Finish, so locked ones keep their progress and complete later when they are unlocked and
		// resynced.
		foreach (uint id in mPlayerAchivBag.Keys)
		{
			Achievement achiv = mPlayerAchivBag[id];
			if (achiv.mType == type)
			{
				achiv.mFinishCnt = data;
				// Example: mTotalCnt 10 and data 12 on an unlocked achievement marks it finished.
				if (achiv.mFinishCnt >= achiv.mTotalCnt && achiv.mState == EAchvState.State_Unlock)
					OnAchieveFinished(id);
			}
		}
		
		SaveAchievement();
	}

	public virtual void OnAchieveFinished(uint id)
	{
		AchievementCfg cfg = GetAchivCfg(id);
		Achievement achiv = GetAchivFromBag(id);
		if (achiv == null || cfg == null)
			return;
		
		achiv.mState = EAchvState.State_Finish;
		// Read by CheckIFPopAchivUI and cleared by ResetPopAchivUI or PopAchivUI.
		mCheckAchivIsFinished = true;
		BeginNotify();
		for (int i = 0; i < mNotifyList.Count; ++i)
		{
			mNotifyList[i].OnAchieveFinished(id);
		}
		EndNotify();
	}

	public virtual void OnAchieveAccepted(uint id)
	{
		Achievement achiv = GetAchivFromBag(id);
		AchievementCfg cfg = GetAchivCfg(id);
		if (achiv == null || cfg == null)
			return;
		
		float doubleRwd = WalletManager.Instance().CanFristPurchase() ? 1.0f : 1.0f;
		achiv.mState = EAchvState.State_Accepted;
		// 奖励
		WalletManager.Instance().MoneyAddition((int)(cfg.mGoldReward * doubleRwd));
		WalletManager.Instance().GemAddition((int)(cfg.mDiamondReward * doubleRwd));
		
		// 读取下一个成就
		Achievement nextAchv = GetAchivFromBag(cfg.mNextAchvID);
		if (nextAchv != null)
		{
			nextAchv.mState = EAchvState.State_Unlock;
			OnSyncAchiveData(nextAchv.mType, nextAchv.mFinishCnt);
		}
		else
		{
			SaveAchievement();
		}

		BeginNotify();
		for (int i = 0; i < mNotifyList.Count; ++i)
		{
			mNotifyList[i].OnAchieveAccepted(id);
		}
		EndNotify();
	}
	
	public virtual Dictionary<uint, AchievementCfg> GetAchievementCfgDic()
	{
		return mAchivCfgDic;
	}
	
	public virtual Dictionary<uint, Achievement> GetAchievementDic()
	{
		return mPlayerAchivBag;
	}
	
	public virtual void SaveAchievement()
	{
		// Saved as "id,state,finishCnt" entries joined by '|', with state as the enum's numeric
		// value, e.g. "3,2,10|4,1,0"; the trailing '|' is removed below.
		string achvInfo = string.Empty;
		foreach (Achievement achv in mPlayerAchivBag.Values)
		{
			if( achv == null )
				continue;
			
			uint state = (uint)achv.mState;
			achvInfo += achv.mID + ",";
			achvInfo += state + ",";
			achvInfo += achv.mFinishCnt + "|";
		}

		if (achvInfo.Length > 0)
			achvInfo = achvInfo.Remove(achvInfo.Length - 1);
		// Encoding.Default is used both here and in LoadAchievement, so both sides decode the same
		// bytes.
		PlayerSettingsManager.Instance().SetByteArray(ACHIEVEMENT_DATA_KEY,
		                                              System.Text.Encoding.Default.GetBytes(achvInfo));
	}

	public virtual void LoadAchievement()
	{
		byte[] binaryString = PlayerSettingsManager.Instance().GetByteArray(ACHIEVEMENT_DATA_KEY);
		if (binaryString == null)
			return;
		string achvInfo = System.Text.Encoding.Default.GetString(binaryString);
		string[] achvInfoArr = achvInfo.Split('|');

		foreach (string infoString in achvInfoArr)
		{
			string[] info = infoString.Split(',');
            // Entries with fewer than three fields, such as the single empty entry from an empty
            // save, are skipped; a non-numeric field makes Convert.ToUInt32 throw.
            if (info.Length < 3)
            {
                continue;
            }
			uint achvID = System.Convert.ToUInt32(info[0]);
			uint achvState = System.Convert.ToUInt32(info[1]);
			uint achvFinishCnt = System.Convert.ToUInt32(info[2]);
			Achievement achv = GetAchivFromBag(achvID);
			
			// Saved IDs no longer in the bag are ignored; restored counts are also passed to
			// AchievementCollector so it starts from the same totals.
			if (achv != null)
			{
				achv.mState = (EAchvState)achvState;
				achv.mFinishCnt = achvFinishCnt;
				// 成就数据初始化
				AchievementCollector.Instance().InitAchieveData (achv.mType, achv.mFinishCnt);
			}
		}
	}
	
	public virtual uint GetFinishAchieveCnt()
	{
		uint finishCnt = 0;
		foreach (Achievement achv in mPlayerAchivBag.Values)
		{
			if( achv == null )
				continue;
			// Both Finish and Accepted count as done here, while GetCanAcceptCnt counts only
			// Finish.
			if (achv.mState == EAchvState.State_Finish || achv.mState == EAchvState.State_Accepted)
				finishCnt++;
		}
		
		return finishCnt;
	}
	
	public virtual uint GetTotalAchieveCnt()
	{
		return (uint)mPlayerAchivBag.Count;
	}
	
	public virtual uint GetCanAcceptCnt()
	{
		uint cnt = 0;
		foreach (Achievement achv in mPlayerAchivBag.Values)
		{
			if (achv == null)
				continue;
			if (achv.mState == EAchvState.State_Finish)
				cnt++;
		}
		
		return cnt;
	}
	
	public virtual uint GetAchieveCntByType(EAchvDataType type)
	{
		uint totalCnt = 0;
		foreach (uint id in mPlayerAchivBag.Keys)
		{
			Achievement achiv = mPlayerAchivBag[id];
			if (achiv != null && achiv.mType == type)
				totalCnt++;
		}
		
		return totalCnt;
	}
	
	public virtual uint GetAchieveStep(int achvID)
	{
		// Step is 1 unless the config sets it.
		uint step = 1;
		AchievementCfg cfg = mAchivCfgDic[(uint)achvID];
		if (cfg != null)
			step = cfg.mAchvStep;
		
		return step;
	}
	
	public virtual bool CheckIFPopAchivUI()
	{
		return mCheckAchivIsFinished;
	}
	
	public virtual void ResetPopAchivUI()
	{
		mCheckAchivIsFinished = false;
	}
	
	public virtual void PopAchivUI()
	{
		// The flag is cleared first, so the page pops once per finish.
		ResetPopAchivUI();
		UipAchievement dlg = Singleton<UiManager>.Instance().GetUiPage(typeof(UipAchievement)) as UipAchievement;
		// Only when the achievement page exists and is hidden; the mission-finished page is shown
		// as well and marked as an achievement result.
		if (dlg && !dlg.IsVisible())
		{
			dlg.ShowModal();
			UipMissionFinished dlgResult = Singleton<UiManager>.Instance().GetUiPage(typeof(UipMissionFinished)) as UipMissionFinished;
			if (dlgResult)
			{
				dlgResult.ShowModal();
				dlgResult.IsAchievementResult(true);
			}
		}
	}
	
	#region private
	private void LoadAchivCfg()
	{
		// Expects an ACHIEVEMENTS root with ELEM children carrying id, type, state and step
		// attributes; a missing file or root leaves the dictionaries empty.
		ConfigXml configXml = new ConfigXml(ACHIV_CFG_PATH);
		if (!configXml.IsValid())
			return;
		if (!configXml.FindNode("ACHIEVEMENTS"))
			return;
		if (!configXml.IntoNode())
			return;
		
		while (configXml.FindNode("ELEM"))
		{
			uint id = configXml.GetAttrib_UInt("id", 0);
			uint type = configXml.GetAttrib_UInt("type", 0);
			uint state = configXml.GetAttrib_UInt("state", 0);
			uint step = configXml.GetAttrib_UInt("step", 1);
			// Missing id or type attributes default to 0, so such ELEM entries are skipped.
			if (!configXml.IntoNode() || id == 0 || type == 0)
				continue;
			
			AchievementCfg achvCfg = new AchievementCfg();
			achvCfg.mID = id;
			achvCfg.mType = type;
			achvCfg.mState = state;
			achvCfg.mAchvStep = step;
			
			if (configXml.FindNode("Name"))
				achvCfg.mName = configXml.GetData();
			if (configXml.FindNode("Content"))
				achvCfg.mContent = configXml.GetData();
			if (configXml.FindNode("StarCnt"))
				achvCfg.mStarCnt = configXml.GetData_UInt();
			if (configXml.FindNode("TotalCnt"))
				achvCfg.mTotalCnt = configXml.GetData_UInt();
			if (configXml.FindNode("NextID"))
				achvCfg.mNextAchvID = configXml.GetData_UInt();
			if (configXml.FindNode("PrevID"))
				achvCfg.mPrevAchvID = configXml.GetData_UInt();
			if (configXml.FindNode("GoldReward"))
				achvCfg.mGoldReward = configXml.GetData_UInt();
			if (configXml.FindNode("DiamondReward"))
				achvCfg.mDiamondReward = configXml.GetData_UInt();

			// A repeated id makes Dictionary.Add throw.
			if (achvCfg.mID > 0)
				mAchivCfgDic.Add(achvCfg.mID, achvCfg);
			
			// Steps back up to ELEM level so the next FindNode finds the next sibling.
			configXml.OutNode();
		}
	}
	
	private void InitAchivBag()
	{
		foreach (AchievementCfg cfg in mAchivCfgDic.Values)
		{
			if( cfg == null )
				continue;
			// Each bag entry starts with the config's initial state and a zero count until
			// LoadAchievement restores it.
			Achievement achv = new Achievement();
			achv.mID = cfg.mID;
			achv.mType = (EAchvDataType)cfg.mType;
			achv.mState = (EAchvState)cfg.mState;
			achv.mFinishCnt = 0;
			achv.mTotalCnt = cfg.mTotalCnt;
			mPlayerAchivBag.Add(achv.mID, achv);
		}
	}

	private void BeginNotify()
	{
		mLockNotify = true;
	}
	
	/// <summary>
	/// Applies the removals queued by UnRegisterNotify during the loop.
	/// </summary>
	private void EndNotify()
	{
		mLockNotify = false;
		// do some unregister work
		if (mPendingDelList.Count > 0)
		{
			for (int i = 0; i < mPendingDelList.Count; ++i)
			{
				if (mNotifyList.Contains(mPendingDelList[i]))
					mNotifyList.Remove(mPendingDelList[i]);
			}
			
			mPendingDelList.Clear();
		}
	}
	#endregion
	
	public virtual void Main() {}
}
