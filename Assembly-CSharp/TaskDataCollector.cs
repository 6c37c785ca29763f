/*
 * Keeps the player's task counters in one shared TaskData, reached through the lazily created
 * Instance(), where each data type maps an int key to a uint count. Every write goes through
 * SyncTaskData: it stores the value, passes TaskManager the stored value for that one type and
 * key, and then saves all counters to PlayerSettingsManager as text. Initialize reads that text
 * back through InitCollectorData, which stores values without notifying TaskManager or saving.
 * IncAndSynTaskData reads a counter with GetTaskDataByType and then syncs the sum.
 */
using System;
using System.Collections.Generic;
using System.Text;




[Serializable]
public class TaskDataCollector
{
    /// <summary>
    /// Created by the first Instance() call and reused after that.
    /// </summary>
    private static TaskDataCollector mInstance = null;
	
	/// <summary>
	/// Storage key under which SaveCollectorData writes the counter text and LoadCollectorData
	/// reads it back.
	/// </summary>
	private readonly string TASK_DATA_COLLECTOR_KEY = "TaskDataCollector";
	protected TaskData mPlayerTaskData;
	
	public TaskDataCollector()
	{
		// Initialize the member variable
		mPlayerTaskData = new TaskData();
	}
	
	public static TaskDataCollector Instance()
    {
        if (mInstance == null) mInstance = new TaskDataCollector();           
        return mInstance;
    }
	
	/// <summary>
	/// Loading only sets entries. Counters already held under keys absent from storage are kept,
	/// and nothing is sent to TaskManager.
	/// </summary>
	public virtual void  Initialize()
	{
		// Load from the storage
		LoadCollectorData();
	}
	
	/// <summary>
	/// Clears only the in-memory counters. Storage keeps the old text until the next sync saves
	/// again.
	/// </summary>
	public virtual void  ClearData()
	{
		mPlayerTaskData.Clear();
	}
	
	/// <summary>
	/// Adds incData to the current count. For example, a stored 4 with incData 1 syncs 5, and a key
	/// with no entry is read through the same TaskData getter before the add.
	/// </summary>
	public virtual void  IncAndSynTaskData( ETaskDataType type , int key , uint incData )
	{
		SyncTaskData(type, key, GetTaskDataByType(type, key) + incData);
	}
	
	/// <summary>
	/// Stores data as the new value, replacing the old one rather than adding to it.
	/// </summary>
	public virtual void  SyncTaskData( ETaskDataType type , int key , uint data )
	{
		switch (type)
		{
			case ETaskDataType.DT_Match_Victor:
				mPlayerTaskData.SetMatchVictor(key, data);    
				// Notify only the current updated Data object (less message passing)
				TaskManager.Instance().OnSyncTaskData(type, (uint)key, mPlayerTaskData.GetMatchVictor(key));
			break;
			
			case ETaskDataType.DT_Match_Join:
				mPlayerTaskData.SetMatchJoin(key, data);
				// Notify only the current updated Data object (less message passing)
				TaskManager.Instance().OnSyncTaskData(type, (uint)key, mPlayerTaskData.GetMatchJoin(key));
			break;
			
			case ETaskDataType.DT_Item_Buy:
				mPlayerTaskData.SetItemBuy(key, data);
				// Notify only the current updated Data object (less message passing)
				TaskManager.Instance().OnSyncTaskData(type, (uint)key, mPlayerTaskData.GetItemBuy(key));
			break;
			
			case ETaskDataType.DT_Item_Use:
				mPlayerTaskData.SetItemUse(key, data);
				// Notify only the current updated Data object (less message passing)
				TaskManager.Instance().OnSyncTaskData(type, (uint)key, mPlayerTaskData.GetItemUse(key));
			break;
			
			case ETaskDataType.DT_Upgrade_Car:
				mPlayerTaskData.SetCarUpgrade(key, data);
				// Notify only the current updated Data object (less message passing)
				TaskManager.Instance().OnSyncTaskData(type, (uint)key, mPlayerTaskData.GetCarUpgrade(key));
			break;
			
			case ETaskDataType.DT_Special_FTT:
				mPlayerTaskData.SetSpecialTask(key, data);
				// Notify only the current updated Data object (less message passing)
				TaskManager.Instance().OnSyncTaskData(type, (uint)key, mPlayerTaskData.GetSpecialTask(key));
			break;
			
			case ETaskDataType.DT_Currency_Buy:
				mPlayerTaskData.SetCurrencyBuy(key, data);
				// Notify only the current updated Data object (less message passing)
				TaskManager.Instance().OnSyncTaskData(type, (uint)key, mPlayerTaskData.GetCurrencyBuy(key));
			break;
			
			case ETaskDataType.DT_Currency_Use:
				mPlayerTaskData.SetCurrencyUse(key, data);
				// Notify only the current updated Data object (less message passing)
				TaskManager.Instance().OnSyncTaskData(type, (uint)key, mPlayerTaskData.GetCurrencyUse(key));
			break;
			
			case ETaskDataType.DT_Currency_Get:
				mPlayerTaskData.SetCurrencyGet(key, data);
				// Notify only the current updated Data object (less message passing)
				TaskManager.Instance().OnSyncTaskData(type, (uint)key, mPlayerTaskData.GetCurrencyGet(key));
			break;		
			
			// For an unhandled type nothing is stored or announced, but the save below still runs.
			default:
			break;
		}
		
		// Saves after every single sync, so storage always holds the full set of counters up to
		// this call.
		SaveCollectorData();
	}
	
	public virtual TaskData GetTaskData()
	{
		return mPlayerTaskData;
	}
	
	/// <summary>
	/// Returns 0 for any type the switch does not list.
	/// </summary>
	public virtual uint GetTaskDataByType( ETaskDataType type , int key )
	{
		switch (type)
		{
			case ETaskDataType.DT_Match_Victor:
				return mPlayerTaskData.GetMatchVictor(key);
			
			case ETaskDataType.DT_Match_Join:
				return mPlayerTaskData.GetMatchJoin(key);
			
			case ETaskDataType.DT_Item_Buy:
				return mPlayerTaskData.GetItemBuy(key);
			
			case ETaskDataType.DT_Item_Use:
				return mPlayerTaskData.GetItemUse(key);
			
			case ETaskDataType.DT_Upgrade_Car:
				return mPlayerTaskData.GetCarUpgrade(key);
			
			case ETaskDataType.DT_Special_FTT:
				return mPlayerTaskData.GetSpecialTask(key);
			
			case ETaskDataType.DT_Currency_Buy:
				return mPlayerTaskData.GetCurrencyBuy(key);
			
			case ETaskDataType.DT_Currency_Use:
				return mPlayerTaskData.GetCurrencyUse(key);
            
            case ETaskDataType.DT_Currency_Get:
				return mPlayerTaskData.GetCurrencyGet(key);
			
			default:
				return 0;
		}
	}
	
	/// <summary>
	/// Each GetSaveStr call adds "type,key,value|" per entry. For example, a dictionary holding
	/// {3:2, 7:1} under numeric type T gives "T,3,2|T,7,1|". The dictionaries are joined in a fixed
	/// order, and only the final '|' is removed before encoding.
	/// </summary>
	public virtual void  SaveCollectorData()
	{		
		string tempString = string.Empty;
		
		tempString += GetSaveStr(ETaskDataType.DT_Match_Victor, mPlayerTaskData.mMatchVictor);
		tempString += GetSaveStr(ETaskDataType.DT_Match_Join, mPlayerTaskData.mMatchJoin);
		tempString += GetSaveStr(ETaskDataType.DT_Item_Buy, mPlayerTaskData.mItemBuy);
		tempString += GetSaveStr(ETaskDataType.DT_Item_Use, mPlayerTaskData.mItemUse);
		tempString += GetSaveStr(ETaskDataType.DT_Upgrade_Car, mPlayerTaskData.mCarUpgrade);
		tempString += GetSaveStr(ETaskDataType.DT_Special_FTT, mPlayerTaskData.mSpecialTask);	
		tempString += GetSaveStr(ETaskDataType.DT_Currency_Buy, mPlayerTaskData.mCurrencyBuy);
		tempString += GetSaveStr(ETaskDataType.DT_Currency_Use, mPlayerTaskData.mCurrencyUse);
		tempString += GetSaveStr(ETaskDataType.DT_Currency_Get, mPlayerTaskData.mCurrencyGet);		
		
		// Remove the last '|'
		if (tempString.Length > 0)
			tempString = tempString.Remove(tempString.Length - 1);
		
		// Set to the system
		PlayerSettingsManager.Instance().SetByteArray(TASK_DATA_COLLECTOR_KEY, Encoding.Default.GetBytes(tempString));
	}
	
	/// <summary>
	/// Reverses SaveCollectorData. It decodes with the same Encoding.Default, splits on '|' into
	/// entries and splits each entry on ',' into type, key and value.
	/// </summary>
	public virtual void  LoadCollectorData()
	{
		byte[] byteArray = PlayerSettingsManager.Instance().GetByteArray(TASK_DATA_COLLECTOR_KEY);
		
		// Check if the data exist
		if (byteArray == null)
			return;
		
		// Convert back from byteArray to string
		string tempStr = Encoding.Default.GetString(byteArray);
		
		// First split by '|'
		string[] tempBlock = tempStr.Split("|"[0]);
		
		// Saved text with no entries decodes to "", so splitting it yields one empty block.
		foreach (string str in tempBlock)
		{
			string[] tempArray = str.Split(","[0]);
			
			// Blocks with fewer than three fields, such as the empty one, are skipped.
			if (tempArray.Length < 3)
			{
				continue;
			}
			
			// Non-numeric fields make these Convert calls throw, and that ends the load for the
			// remaining blocks.
			uint type = Convert.ToUInt32(tempArray[0]);
			int key = Convert.ToInt32(tempArray[1]);
			uint value = Convert.ToUInt32(tempArray[2]);
			
			// Uses the quiet setter so that loading neither notifies TaskManager nor saves again.
			InitCollectorData((ETaskDataType)type, key, value);
		}
	}
	
	/// <summary>
	/// A null dictionary contributes nothing, and neither does an empty one.
	/// </summary>
	private string GetSaveStr( ETaskDataType type , Dictionary<int, uint> dataDic )
	{
		string tempStr = string.Empty;
		
		if (dataDic == null)
			return tempStr;
		
		foreach (KeyValuePair< int,uint> kv in dataDic)
		{			
			tempStr += (uint)type + ",";
			tempStr += kv.Key + ",";
			tempStr += kv.Value + "|";
		}
		
		return tempStr;
	}
	
	/// <summary>
	/// Mirrors the store step of SyncTaskData without the notification and without the save.
	/// </summary>
	private void  InitCollectorData( ETaskDataType type , int key , uint data )
	{
		switch (type)
		{
			case ETaskDataType.DT_Match_Victor:
				mPlayerTaskData.SetMatchVictor(key, data);
			break;
			
			case ETaskDataType.DT_Match_Join:
				mPlayerTaskData.SetMatchJoin(key, data);
			break;
			
			case ETaskDataType.DT_Item_Buy:
				mPlayerTaskData.SetItemBuy(key, data);
			break;
			
			case ETaskDataType.DT_Item_Use:
				mPlayerTaskData.SetItemUse(key, data);
			break;
			
			case ETaskDataType.DT_Upgrade_Car:
				mPlayerTaskData.SetCarUpgrade(key, data);
			break;
			
			case ETaskDataType.DT_Special_FTT:
				mPlayerTaskData.SetSpecialTask(key, data);
			break;
			
			case ETaskDataType.DT_Currency_Buy:
				mPlayerTaskData.SetCurrencyBuy(key, data);
			break;
			
			case ETaskDataType.DT_Currency_Use:
				mPlayerTaskData.SetCurrencyUse(key, data);
			break;
			
			case ETaskDataType.DT_Currency_Get:
				mPlayerTaskData.SetCurrencyGet(key, data);
			break;		
			
			default:
			break;
		}
	}

	public virtual void Main(){}
}
