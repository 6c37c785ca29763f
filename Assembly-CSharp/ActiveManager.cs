/*
 * Redeems activation codes. The constructor loads a table mapping reward keywords to an item type
 * and an id. GetReward passes the code to ActiveHelper.DecodeActiveCode, which returns
 * keyword-to-amount pairs, and each keyword found in the table is granted by its type while a
 * summary text is built from message strings. The code "-1" only shows toast 10006, and "0" does
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ActiveRewardUnit{
	/// <summary>
	/// mItemType picks the grant branch in Process_Reward: 1 prop, 2 car, 3 character, 4 currency;
	/// mMsgId is the id passed to that branch.
	/// </summary>
	public string mKey = null;
	public int mItemType = 0;
	public int mMsgId = 0;
}

[Serializable]
public class ActiveManager : Singleton<ActiveManager>  {
	private const string CONFIG_PATH = "config/ActiveReward/ActiveReward";
	private Dictionary<string, ActiveRewardUnit> mDictRewardTable;
	public ActiveManager()
	{
		mDictRewardTable = new Dictionary<string, ActiveRewardUnit>();
		LoadTable();
	}

	public virtual void GetReward(string str){
		if(string.IsNullOrEmpty(str)){
			NoActiveAction();
		}
		Process_Reward(str);
	}

	public virtual ActiveRewardUnit GetARU(string key){
		return mDictRewardTable.ContainsKey(key)?mDictRewardTable[key]:null;
	}

	private void Process_Reward(string activeStr){
		if("-1" == activeStr){
			SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(10006));
			return;
		}

		if("0" == activeStr){
			return;
		}

		// A null decode result grants nothing and goes to ActiveFailAction.
		Dictionary<string, int> decoderResult = ActiveHelper.DecodeActiveCode(activeStr);
		if(null == decoderResult){
			ActiveFailAction();
			return;
		}

		string showText = GameMessageManager.Instance().GetString(10008);
		// Keywords missing from the table are logged and skipped while the others are still
		// granted; the decoded amount is used for props and currency but not for cars or
		// characters.
		foreach(string key in decoderResult.Keys){
			ActiveRewardUnit aru = GetARU(key);
			if(null == aru){
				DebugLog.Error("Can't found RewardKey-"+key);
				continue;
			}

			int itemType = aru.mItemType;
			if(1 == itemType){
				PlayerInfoManager.Instance().PropAddition(aru.mMsgId, decoderResult[key]);
				// Each granted reward appends a line to the summary, which starts from message
				// 10008.
				showText += StringEx.ComposeString(GameMessageManager.Instance().GetString(10009), 
				                                   PlayerInfoManager.Instance().GetPropName(aru.mMsgId)+decoderResult[key].ToString());
			}
			else if(2 == itemType){
				GarageManager.Instance().AddBuyCar(aru.mMsgId);
				CraftData data = Singleton<CraftDataManager>.Instance().GetData(aru.mMsgId);
				if(null != data){
					showText += StringEx.ComposeString(GameMessageManager.Instance().GetString(10010), data.GetDisplayName());
				}
			}
			else if(3 == itemType){
				CharacterManager.Instance().UnlockCharacter(aru.mMsgId);
				Character character = CharacterManager.Instance().GetCharacter(aru.mMsgId);
				if(null != character){
					showText += StringEx.ComposeString(GameMessageManager.Instance().GetString(10011), character.GetCharacterName());
				}
			}
			else if(4 == itemType){
				WalletManager.Instance().CurrencyAddition((ECurrencyType)(aru.mMsgId), decoderResult[key]);
				showText += StringEx.ComposeString(GameMessageManager.Instance().GetString(10012), 
				                                   WalletManager.Instance().GetCurrencyName((ECurrencyType)aru.mMsgId), decoderResult[key]);
			}
		}
	}

	private void ActiveFailAction(){
	}

	private void NoActiveAction(){
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(10006));
	}

	private void LoadTable(){
		ConfigXml configXml = new ConfigXml(CONFIG_PATH);
		string tmpKey = null;
		int itemType, msgId;
		// Reads each Item child's keyword, itemType and msgId attributes; when a keyword repeats,
		// the first entry is kept.
		while(configXml.FindChildNode("Item")){
			tmpKey = configXml.GetChildAttrib("keyword");
			itemType = configXml.GetChildAttrib_Int("itemType");
			msgId = configXml.GetChildAttrib_Int("msgId");
			if(mDictRewardTable.ContainsKey(tmpKey)){
				DebugLog.Error("Already Got Reward Key-"+tmpKey);
				continue;
			}

			ActiveRewardUnit aru = new ActiveRewardUnit();
			aru.mKey = tmpKey;
			aru.mItemType = itemType;
			aru.mMsgId = msgId;
			mDictRewardTable.Add(tmpKey, aru);
		}
	}

	public virtual void Main (){}
}
