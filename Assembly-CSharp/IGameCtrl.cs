/*
 * Supporting types for game controls: GameCtrlNotifyData carries one int, uint or object under the
 * key "data" in a ParamTable, GameCtrlData is a general keyed bag, and GameCtrlSetting lists HUD
 * and control switches, all on by default. GameCtrl is the base control holding the current mode,
 * a loaded-scene flag and a setting; its lifecycle and update hooks are empty for subclasses to
 * override, and ApplySetting copies the switches into the matching managers.
 */
using System;

[Serializable]
public class GameCtrlNotifyData
{
	
	public ParamTable mParams;
	
	/// <summary>
	/// Starts false on each new object, so every constructor creates mParams before storing the
	/// value.
	/// </summary>
	private bool bc = false;
	public GameCtrlNotifyData(object data)
	{
		if(bc) {} else 
		{
			
			mParams = new ParamTable();
			
			
			
			bc = true;
		}
		// The value always goes under "data", the key the three getters read back.
		mParams.SetObject ("data",data);
	}
	
	public GameCtrlNotifyData(int data)
	{
		if(bc) {} else 
		{
			
			mParams = new ParamTable();
			
			
			
			bc = true;
		}
		mParams.SetInt("data",data);
	}
	
	public GameCtrlNotifyData(uint data)
	{
		if(bc) {} else 
		{
			
			mParams = new ParamTable();
			
			
			
			bc = true;
		}
		mParams.SetUInt("data",data);
	}
	
	public virtual int GetIntData()
	{
		return mParams.GetInt("data");
	}
	
	/// <summary>
	/// The stored uint is cast to int; in an unchecked context values above int.MaxValue wrap to
	/// negative, e.g. 4294967295 gives -1.
	/// </summary>
	public virtual int GetUIntData()
	{
		return (int)mParams.GetUInt("data");
	}
	
	[Boo.Lang.DuckTyped]
	public virtual object GetObjectData()
	{
		return mParams.GetObject("data");
	}
	
}

[Serializable]
public class GameCtrlData
{
	
	public ParamTable mParams;
	
	public GameCtrlData()
	{
		mParams = new ParamTable();
	}
	
	public virtual void SetIntValue( string key,int val )
	{
		mParams.SetInt(key,val);
	}
	
	public virtual int GetIntValue(string key)
	{
		return mParams.GetInt(key);
	}

	public virtual void SetObject( string key,Object obj )
	{
		mParams.SetObject(key,obj);
	}
	
	[Boo.Lang.DuckTyped]
	public virtual object GetObject(string key)
	{
		return mParams.GetObject(key);
	}
	
}

[Serializable]
public class GameCtrlSetting
{

	public bool mCanPause;
	public bool mShowSpeed;
	public bool mShowRank; 
	public bool mShowSmallMap;
	public bool mShowEnemyPos;
	public bool mShowMatchTime;
	public bool mShowLap;
	public bool mShowItemColumn;
	public bool mShowN2OPower; 
	public bool mEnableReset;
	public bool mEnableScreenCtrl;

	/// <summary>
	/// Every switch starts true; subclasses can change mSetting before ApplySetting runs.
	/// </summary>
	public GameCtrlSetting()
	{
		mCanPause = true;
		mShowSpeed = true;
		mShowRank = true; 
		mShowSmallMap = true;
		mShowEnemyPos = true;
		mShowMatchTime = true;
		mShowLap = true;
		mShowItemColumn = true;
		mShowN2OPower = true; 
		mEnableReset = true;
		mEnableScreenCtrl = true;
	}
}

[Serializable]
public class GameCtrl : IGameCtrl
{
	

	EGameCtrlMode mMode;
	
	public string mOpenPageName;
	
	bool mLoadedScene;

	protected GameCtrlSetting mSetting;

	public GameCtrl()
	{
		mOpenPageName = string.Empty;
		mMode = EGameCtrlMode.NotPlaying;
		mLoadedScene = false;
		mSetting = new GameCtrlSetting();
	}
	
	
	public virtual bool HasLoadedScene(){ return mLoadedScene; }
	public virtual void SetLoadedScene(bool loaded){ mLoadedScene = loaded; }

	public virtual EGameCtrlMode GetMode(){ return mMode; }
	public virtual void SetMode(EGameCtrlMode gameMode){ mMode = gameMode; }

	/// <summary>
	/// Pushes the current switches each time it runs, so later changes to mSetting take effect only
	/// on the next call.
	/// </summary>
	public virtual void ApplySetting()
	{
		PauseManager.Instance().SetActivity(mSetting.mCanPause);
		AcceleratePanelManager.Instance().SetActivity(mSetting.mShowSpeed);
		PlayerRankManager.Instance().SetActivity(mSetting.mShowRank);
		SmallMapManager.Instance().SetActivity(mSetting.mShowSmallMap);
		MatchTimeManager.Instance().SetActivity(mSetting.mShowMatchTime);
		LapManager.Instance().SetActivity(mSetting.mShowLap);
		ItemColumnManager.Instance().SetActivity(mSetting.mShowItemColumn);
		ScreenControlManager.Instance().SetActivity(mSetting.mEnableScreenCtrl);
	}
	
	public virtual void OnGameLoaded() {}
	
	public virtual void OnGameDestroy() {}
	
	public virtual void OnUpdate(float deltaTime) {}
	
	public virtual void OnFixedUpdate(float deltaTime){}
	
	public virtual void OnLateUpdate(float deltaTime) {}

	public virtual void OnRestartMatch() {}

	public virtual void OnAbortMatch(){}

	public virtual void OnNotifyGameCtrl(EGameCtrlNotify type, GameCtrlNotifyData data){ }
public virtual void Main() { }
}

/// <summary>
/// A game control (GameCtrl in IGameCtrl.cs): the main menu or one race mode, run by
/// GameCtrlManager from the load of its level to the load of the next control's.
/// </summary>
public interface IGameCtrl
{
}
