/*
 * Caches a player's ranking data from the game server as a lazily created singleton: rank info,
 * the winner list and the top list, plus the user's name, mobile number and best score. Each
 * Request method either replays cached data or asks LoginManager to connect and then sends a
 * request message. The matching public Receive method takes the reply, closes the loading dialog,
 * ends the network client, stores the data and pushes it to every registered IRanker. Listeners
 * may unregister during a broadcast, because BeginNotify and EndNotify defer those removals. A
 * score upload runs UploadScore, UploadData, then UploadSuccess or UploadFail.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Linq;

[System.Serializable]
public class PlayerRankerManager
{
	/// <summary>
	/// Seconds of real time after which the cached top list counts as stale: 1800 s is 30 minutes,
	/// compared with Time.realtimeSinceStartup in NeedRefreshList.
	/// </summary>
	private readonly int GET_LIST_TIME_INTERVAL = 1800;
	public const int MOBILE_LEN = 11;

	/// <summary>
	/// Set on the first Instance() call and reused afterwards.
	/// </summary>
	private static PlayerRankerManager mInstance = null;

	private bool misRemindTipMsg = false;
	/// <summary>
	/// While true, UpdateUserMobileNum ignores mobile numbers that arrive from the server, so a
	/// number set locally is kept.
	/// </summary>
	private bool misLockMobile = false;
	private string mIMSICode = string.Empty;
	private string mIMEICode = string.Empty;

	/// <summary>
	/// Listeners that receive every reply and IMSI broadcast; the entries are kept unique by
	/// RegisterNotify.
	/// </summary>
	private List<IRanker> mNotifyList = new List<IRanker>();
	/// <summary>
	/// Listeners whose UnRegisterNotify call came during a broadcast; EndNotify removes them once
	/// the loop is done.
	/// </summary>
	private List<IRanker> mPendingDelList = new List<IRanker>();

	/// <summary>
	/// True between BeginNotify and EndNotify. While it is set, removals are queued so the index
	/// loops over mNotifyList don't skip entries or run past the end.
	/// </summary>
	private bool mLockNotify = false;

	/// <summary>
	/// Holds the cached top list and the realtime at which it arrived; this object is created once
	/// and never replaced.
	/// </summary>
	private RankResult mResult = new RankResult();
	private UserUnit mUserUnit = new UserUnit();

	private G2C_GetRankInfo mRankInfo = null;
	private G2C_WinnerList mWinnerList = null;
	private PlayerActionRecorder mRecorder = null;

	/// <summary>
	/// Settings key under which the challenge count is stored between sessions.
	/// </summary>
	private readonly string RANKER_CHANLLENGE = "Ranker_Times";
	private uint mChanllengeTimes = 0;

	private int rankSum = 0;
	private uint mCurScore = 0;
	private uint mRaceTime = 0;

	public static PlayerRankerManager Instance()
	{
		if(mInstance == null)
		{ mInstance = new PlayerRankerManager(); }
		return mInstance;
	}

	public PlayerRankerManager()
	{
		// Restores the stored challenge count; this runs once, when Instance() first builds the
		// object.
		mChanllengeTimes = PlayerSettingsManager.Instance().GetUInt(RANKER_CHANLLENGE);
	}
	public uint GetChanllengeTimes()
	{
		return mChanllengeTimes;
	}
	public void UpdateChanllengeTime()
	{
		// Pre-increment stores the new count, and Save writes it out at once.
		PlayerSettingsManager.Instance().SetUInt(RANKER_CHANLLENGE,++mChanllengeTimes);
		PlayerSettingsManager.Instance().Save();
	}
	public void SetRecorder(PlayerActionRecorder recorder)
	{mRecorder = recorder;}
	public PlayerActionRecorder GetRecorder()
	{ return mRecorder; }

	public bool  GetIsRemindTipMsg()
	{return misRemindTipMsg; }

	public void SetIsRemindTipMsg(bool value)
	{misRemindTipMsg = value;}

	public string GetPlayerName()
	{return GetUserName();}

	/// <summary>
	/// Returns 0 until a top list has been received.
	/// </summary>
	public uint GetPlayerRank()
	{ return ((mResult == null || mResult.list == null) ? 0 : mResult.list.GetRank()); }

	public uint GetPlayerScore()
	{return ((mResult == null || mResult.list == null) ? 0 : mResult.list.GetScore());}

	public uint GetMapId()
	{ return (mRankInfo == null ? 0 : mRankInfo.GetMapId()); }

	public uint GetKindId()
	{ return (mRankInfo == null ? 0 : mRankInfo.GetKindId()); }

	public uint GetCarId()
	{ return (mRankInfo == null ? 0 : mRankInfo.GetCarId()); }

	/// <summary>
	/// Falls back to 1 lap before rank info exists, so BeginMatch always has a lap count.
	/// </summary>
	public uint GetLaps()
	{ return (mRankInfo == null ? 1 : mRankInfo.GetLaps()); }

	/// <summary>
	/// Truncates the list's race time to an integer before widening it to float. The value is in
	/// the same hundredths unit that GetRaceTimeScore uses.
	/// </summary>
	public float GetMaxRaceTime()
	{ return (mResult.list == null ? 0 : (float)(int)mResult.list.GetRaceTime()); }

	public string GetRankInfoContent()
	{ return (mRankInfo == null ? string.Empty : mRankInfo.GetInfo()); }

	public string GetRankInfoTitle()
	{ return (mRankInfo == null ? string.Empty : mRankInfo.GetTitle()); }

	/// <summary>
	/// Once rank info has been received it is reused without another round trip, because mRankInfo
	/// is only ever assigned and is not cleared here.
	/// </summary>
	public void RequestInfo()
	{
		if(mRankInfo != null)
		{ ReceiveRankInfo(mRankInfo); }
		else
		{
			ConnectToDo connectInfo = new ConnectToDo();
			connectInfo.mToDo = OnGetRankingInfoSucc;
			connectInfo.mFailToDo = OnGetRankingInfoFail;
			LoginManager.Instance().ConnectServer(connectInfo);
		}
	}
	public void ReceiveRankInfo(G2C_GetRankInfo rankInfo)
	{
		// Runs on the cached path from RequestInfo as well, so the dialog cancel and EndClient
		// also happen when no connection was made.
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();
		mRankInfo = rankInfo;
		BeginNotify();
		for(int i = 0;i<mNotifyList.Count;i++)
		{mNotifyList[i].UpdateRankerText(rankInfo);}
		EndNotify();
	}
	/// <summary>
	/// Runs after LoginManager connects. It sends message 5007 only when a game-server client
	/// exists; otherwise nothing is sent and no reply arrives.
	/// </summary>
	void OnGetRankingInfoSucc()
	{if(G.GameClient_GS != null)((GameClient)G.GameClient_GS).SendData(5007, new C2G_GetRankInfo());}

	//连接失败
	public void OnGetRankingInfoFail()
	{
		CallSysDialog diag = new CallSysDialog();
		diag.mTitle = GameMessageManager.Instance().GetString(1132);
		diag.mText = GameMessageManager.Instance().GetString(1133);
		diag.mOKText = GameMessageManager.Instance().GetString(1020);
		SystemCaller.Instance().CreateWarningDialog(diag);
	}


	/// <summary>
	/// Has no cache check, so every call makes a new connection.
	/// </summary>
	public void RequestWinnerList()
	{
		RequestWinnerListNow();
	}
	public void ReceiveWinnerList(G2C_WinnerList winnerList)
	{
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();
		mWinnerList = winnerList;
		BeginNotify();
		for(int i = 0;i<mNotifyList.Count;i++)
		{mNotifyList[i].UpdateWinnerList(winnerList);}
		EndNotify();
	}
	void RequestWinnerListNow()
	{
		ConnectToDo connectInfo = new ConnectToDo();
		connectInfo.mToDo = OnGetWinnerListSucc;
		connectInfo.mFailToDo = OnGetWinnerListFail;
		LoginManager.Instance().ConnectServer(connectInfo);
	}
	//连接失败
	public void OnGetWinnerListFail()
	{
		CallSysDialog diag = new CallSysDialog();
		diag.mTitle = GameMessageManager.Instance().GetString(1132);
		diag.mText = GameMessageManager.Instance().GetString(1200);
		diag.mOKText = GameMessageManager.Instance().GetString(1020);
		SystemCaller.Instance().CreateWarningDialog(diag);
	}
	void OnGetWinnerListSucc()
	{
		if(G.GameClient_GS != null)((GameClient)G.GameClient_GS).SendData(5015, new C2G_WinnerList());
	}


	public void RequestRankingList()
	{
		// A fresh cached list is replayed through ReceiveRankingList; a missing or stale list
		// triggers a connection that shows a loading dialog.
		if(NeedRefreshList() == false)
		{ ReceiveRankingList(mResult.list); }
		else{RequestRankingListNow(true);}
	}
	public void ReceiveRankingList(G2C_TopList topList)
	{
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();
		// Storing the arrival time resets the 30-minute staleness window.
		mResult.list = topList;
		mResult.getTime = Time.realtimeSinceStartup;
		// The server's name, score and mobile overwrite the local user fields. The score is
		// overwritten even when it is lower than the local best.
		UpdateUserName(topList.GetName());
		UpdateBestScore(topList.GetScore());
		UpdateUserMobileNum(topList.GetMobile());
		BeginNotify();
		for(int i =0;i<mNotifyList.Count;i++)
		{ mNotifyList[i].UpdateRanker(topList);}

		EndNotify();
	}
	/// <summary>
	/// showDialog is passed on to ConnectServer; UploadSuccess passes false to refresh the list
	/// silently.
	/// </summary>
	void RequestRankingListNow(bool showDialog)
	{
		ConnectToDo connectInfo = new ConnectToDo();
		connectInfo.mToDo = OnGetRankingListSucc;
		connectInfo.mFailToDo = OnGetRankingListFail;
		LoginManager.Instance().ConnectServer(connectInfo,showDialog);
	}
	void OnGetRankingListSucc()
	{
		if(G.GameClient_GS != null)((GameClient)G.GameClient_GS).SendData(5003, new C2G_TopList());
	}
	//连接失败
	public void OnGetRankingListFail()
	{
		CallSysDialog diag = new CallSysDialog();
		diag.mTitle = GameMessageManager.Instance().GetString(1132);
		diag.mText = GameMessageManager.Instance().GetString(1134);
		diag.mOKText = GameMessageManager.Instance().GetString(1020);
		SystemCaller.Instance().CreateWarningDialog(diag);
	}

	/// <summary>
	/// Listeners receive 1 after a successful upload and 0 after a failed one.
	/// </summary>
	public void ReceiveUploadScore(int result)
	{
		BeginNotify();
		for(int i = 0;i<mNotifyList.Count;i++)
		{ mNotifyList[i].UpdateRankScore(result);}
		EndNotify();
	}

	public bool NeedRefreshList()
	{
		// Example: a list fetched at 100 s is still fresh at 1899 s, where the gap is 1799. At
		// 1900 s the gap reaches 1800 and a refresh is needed.
		return ((mResult.list == null || (Time.realtimeSinceStartup - mResult.getTime >= GET_LIST_TIME_INTERVAL)) ? true : false);
	}

	public string GetUserMobileNum()
	{ return (mUserUnit == null ? string.Empty : mUserUnit.mMobileNum); }
	public string GetUserName()
	{return (mUserUnit == null ? string.Empty : mUserUnit.mCharName);}
	/// <summary>
	/// The else binds to the inner if, so a default name is applied only when mUserUnit exists and
	/// str is empty. That name is message 1047 followed by the device id without its first 12
	/// characters, so it requires a device id of at least 12 characters, because Remove(0,12)
	/// throws otherwise.
	/// </summary>
	public void UpdateUserName(string str)
	{if(mUserUnit != null)if(!string.IsNullOrEmpty(str))mUserUnit.mCharName = str;
											 else mUserUnit.mCharName = GameMessageManager.Instance().GetString(1047) + SysInfo.GetDeviceId().Remove(0,12);
	}
	public void UpdateUserMobileNum(string mobile)
	{
		// Empty numbers are ignored, and so is any number while the mobile is locked.
		if(mUserUnit != null && !string.IsNullOrEmpty(mobile) && misLockMobile == false)
		{mUserUnit.mMobileNum = mobile;}
	}
	public void SetIsLockMobile(bool value)
	{misLockMobile = value;}

	public uint GetBestScore()
	{ return (mUserUnit == null ? 0 : mUserUnit.mBestScore); }
	
	public void UpdateBestScore(uint score)
	{ if(mUserUnit != null) mUserUnit.mBestScore = score; }

	public bool IsGotRankingInfo()
	{ return (mRankInfo != null);}
	public bool IsGotRankingList()
	{return (mResult.list != null);}

	/// <summary>
	/// Counts calls for the rest of the session, because rankSum is never reset. From the second
	/// call on, every call shows the car reminder if car 12003 isn't owned and both
	/// PlayerInfoManager checks pass.
	/// </summary>
	public void CheckRankSum()
	{
		rankSum++;
		if(rankSum >= 2
		   && !GarageManager.Instance().IsBuyCar(12003)
		   && PlayerInfoManager.Instance().IsHighCarBag()
		   && PlayerInfoManager.Instance().IsRemindCar())
		{ PlayerInfoManager.Instance().RemindCar(); }
	}

	/// <summary>
	/// An empty IMSI triggers NoSIM. A non-empty one is stored with the device id as the IMEI and
	/// then broadcast to listeners.
	/// </summary>
	public void SetIMSICode(string str)
	{
		Debug.Log("imsi-"+str);
		if(string.IsNullOrEmpty(str))SystemCaller.Instance().NoSIM();
		else
		{
			mIMSICode = str;
			mIMEICode = SysInfo.GetDeviceId();
			NotifyGetCode();
		}
	}
	public string GetIMSICode()
	{
		return mIMSICode;
	}
	public bool IsGetCode()
	{return !string.IsNullOrEmpty(mIMSICode);}

	public bool IsTel()
	{
		// False outside play mode and false with no IMSI; otherwise true only when the IMSI starts
		// with "46003".
		return !Application.isPlaying ? false 
									  : !string.IsNullOrEmpty(mIMSICode) ? mIMSICode.StartsWith("46003")
																			  : false;
	}
	public G2C_TopList GetRankingList()
	{return mResult != null ? mResult.list : null;}
	public G2C_WinnerList GetWinnerList()
	{ return mWinnerList; }

	/// <summary>
	/// Sets Rank mode and looks up the level for the map id. If the level is missing, it returns
	/// before a challenge is counted. Director id 4 is later matched against mScriptId in
	/// SceneDirectorManager.CreateLevelDirector.
	/// </summary>
	public void BeginMatch()
	{
		Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetMode(EGameCtrlMode.Rank);
		LevelData ld = Singleton<LevelDataManager>.Instance().GetData((int)GetMapId());
		if(ld == null)return;
		RankGameData rgd = new RankGameData();
		GameCtrlData data = new GameCtrlData();
		rgd.mTotalLap = (int)GetLaps();
		rgd.mUseHinder = true;
		rgd.mCCD = new CareerChildData();
		rgd.mCCD.mDirectorId = 4;
		data.SetObject("Rank",rgd);
		// A failed start is only logged, so the challenge count below still goes up.
		if(!Singleton<GameCtrlManager>.Instance().BeginNewMatch(ld,data))Debug.Log("Cant start Match-"+ld.GetLevelID());
		UpdateChanllengeTime();
	}

	public uint GetRaceTime()
	{ return mRaceTime;}
	/// <summary>
	/// Converts seconds to hundredths. Example: max 9000 and time 75.5 s give mRaceTime 7550, then
	/// (9000-7550)/100 = 14.5, truncated to 14, for a score of 14000. A time at or over the max, or
	/// less than 1 s under it, scores 0.
	/// </summary>
	public int GetRaceTimeScore(float time)
	{
		mRaceTime = (uint)(time*100);
		int result = (int)((GetMaxRaceTime()-(int)mRaceTime)/100);
		return (result > 0 ? result*1000 : 0);
	}

	public uint GetCurScore()
	{return mCurScore;}
	public void SetCurScore(uint score)
	{mCurScore = score;}
	/// <summary>
	/// A current score equal to the stored best counts as already recorded: the recorder is dropped
	/// and a toast is shown. Any other score connects and then runs UploadData, with no failure
	/// callback set for the connection.
	/// </summary>
	public void UploadScore()
	{
		if(mUserUnit == null){mRecorder = null;return;}
		if(mUserUnit.mBestScore == mCurScore)//真实的最高分
		{
			mRecorder = null;
			SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1048));
		}
		else
		{	//能够被刷新到排行榜
			ConnectToDo connectInfo = new ConnectToDo();
			connectInfo.mToDo = UploadData;
			LoginManager.Instance().ConnectServer(connectInfo);
		}
	}
	public void UploadSuccess()
	{
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();
		// The best score changes only after the server confirms the upload. The list is then
		// refreshed without a dialog, and listeners are told 1.
		UpdateBestScore(mCurScore);
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1049));
		RequestRankingListNow(false);
		ReceiveUploadScore(1);
	}
	public void UploadFail()
	{
		SystemCaller.Instance().CancelLoadingDialog();
		Singleton<NetworkManager>.Instance().EndClient();
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1050));
		ReceiveUploadScore(0);
	}

	void UploadData()
	{
		// Sends the name, mobile and current score as message 5002. The payload is encoded first
		// with the key set that IEMKeysManager returns.
		if(G.GameClient_GS != null && mUserUnit != null)
		{
			C2G_UploadScore data = new C2G_UploadScore();
			data.SetData(mUserUnit.mCharName,mUserUnit.mMobileNum,mCurScore);
			data.Encode(IEMKeysManager.Instance().GetKeys(23692));
			((GameClient)G.GameClient_GS).SendData(5002, data);
		}
	}
	public void RegisterNotify(IRanker notify)
	{
		// Registering the same listener twice has no effect.
		if(!mNotifyList.Contains(notify))mNotifyList.Add(notify);
	}
	public void UnRegisterNotify(IRanker notify)
	{
		if(mLockNotify == false)
		{
			if(mNotifyList.Contains(notify))mNotifyList.Remove(notify);
		}else if(!mPendingDelList.Contains(notify))mPendingDelList.Add(notify);
	}

	public void LoadIMSICode()
	{
		// Asks for the subscriber id only while mIMEICode is empty; SetIMSICode fills it in, so
		// later calls do nothing.
		if(string.IsNullOrEmpty(mIMEICode))
		SystemCaller.Instance().GetSimCardSubscriberId();
	}
	void NotifyGetCode()
	{
		BeginNotify();
		for(int i = 0;i < mNotifyList.Count;i++)
		{
			mNotifyList[i].GetIMSI(mIMSICode);
		}
		EndNotify();
	}

	void BeginNotify()
	{mLockNotify = true;}
	void EndNotify()
	{
		// The flag is cleared first, then the queued listeners are removed and the queue is
		// emptied.
		mLockNotify = false;
		if(mPendingDelList.Count > 0)
		{
			for(int i = 0;i<mPendingDelList.Count;i++)
			{if(mNotifyList.Contains(mPendingDelList[i]))mNotifyList.Remove(mPendingDelList[i]);}
			mPendingDelList.Clear();
		}
	}
	public void Main()
	{
	}
}
