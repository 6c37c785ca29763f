using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The story career: its levels and their stages (config/Career/Career_1, _2 ... read through
/// GameConfigHelper), which stages are unlocked, each stage's best time and stars, and the start of
/// a stage's race. A level's first stage unlocks when the level before it is won through; every
/// stage is saved locked on the first run and unlocked by UnlockNextMap or by buying "unlock all".
/// QuickMatchManager keeps the quick matches the same way, one career per match type.
/// </summary>
[Serializable]
public class CareerManager
{
	private static CareerManager mInstance;

	private const string CAREER_CONFIG_PATH = "config/Career/Career_";

	private const string CAREER_SAVE_KEY = "CareerManager";

	/// <summary>
	/// Message shown when the player is offered to unlock every stage.
	/// </summary>
	private const int UNLOCK_ALL_MSG = 10004;

	protected Dictionary<int, CareerData> mCareerDict;

	/// <summary>
	/// Best time and stars by stage, "level_child" to "time|star".
	/// </summary>
	protected Dictionary<string, string> mRecordDict;

	protected CareerChildData mLastChildData;

	private string mSaveKey;

	private List<int> mFinishLevels;

	private int mRemindFinishLevel;

	private int mLoseFirstGameChild = -1;

	public CareerManager() : this(CAREER_CONFIG_PATH, CAREER_SAVE_KEY)
	{
	}

	protected CareerManager(string configPath, string saveKey)
	{
		mSaveKey = saveKey;
		mCareerDict = new Dictionary<int, CareerData>();
		// Levels are numbered from 1 and read while their file is there.
		for (int level = 1; Resources.Load(configPath + level) != null; level++)
			mCareerDict.Add(level, GameConfigHelper.ReadConfigForGameMatch(configPath + level, GetLockKey(), level));
		LoadLockState();
		mRecordDict = PlayerSettingsManager.Instance().GetDictionary(mSaveKey + "_Record", new Dictionary<string, string>(), true);
		mFinishLevels = new List<int>();
		string finish = PlayerSettingsManager.Instance().GetString(mSaveKey + "_Finish", string.Empty);
		foreach (string level in finish.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			mFinishLevels.Add(Convert.ToInt32(level));
	}

	public static CareerManager Instance()
	{
		if (mInstance == null)
			mInstance = new CareerManager();
		return mInstance;
	}

	/// <summary>
	/// The career levels follow one another: a level after the first stays locked until the one
	/// before it is won through. Quick-match careers stand alone.
	/// </summary>
	protected virtual bool IsChained()
	{
		return true;
	}

	public virtual CareerData GetCareer(int level)
	{
		return mCareerDict.ContainsKey(level) ? mCareerDict[level] : null;
	}

	protected CareerChildData FindChildData(int level, int childId)
	{
		CareerData data = GetCareer(level);
		if (data == null || data.mChildData == null)
			return null;
		for (int i = 0; i < data.mChildData.Length; i++)
		{
			if (data.mChildData[i].mChildId == childId)
				return data.mChildData[i];
		}
		return null;
	}

	/// <summary>
	/// A stage that does not exist counts as locked.
	/// </summary>
	public virtual bool GetCareerChildIsLock(int level, int childId)
	{
		CareerChildData child = FindChildData(level, childId);
		return child == null || child.mIsLock;
	}

	/// <summary>
	/// The stage after this one: the next stage of its level, else the first stage of the next
	/// level for the story career; null at the end.
	/// </summary>
	public virtual CareerChildData GetNextChildData(CareerChildData ccd)
	{
		if (ccd == null)
			return null;
		CareerChildData next = FindChildData(ccd.mCareerLevel, ccd.mChildId + 1);
		if (next == null && IsChained())
			next = FindChildData(ccd.mCareerLevel + 1, 0);
		return next;
	}

	public virtual void SetLastCareerChildData(CareerChildData ccd)
	{
		mLastChildData = ccd;
	}

	public virtual CareerChildData GetLastCareerChildData()
	{
		return mLastChildData;
	}

	/// <summary>
	/// Unlocks the stage after this one, and its level when it opens a new one.
	/// </summary>
	public virtual void UnlockNextMap(CareerChildData ccd)
	{
		CareerChildData next = GetNextChildData(ccd);
		if (next == null || !next.mIsLock)
			return;
		SetChildLock(next, false);
		PlayerSettingsManager.Instance().Save();
	}

	/// <summary>
	/// Unlocks every stage of every level; done when "unlock all" was bought.
	/// </summary>
	public virtual void UnlockAllMap()
	{
		foreach (CareerData data in mCareerDict.Values)
		{
			for (int i = 0; i < data.mChildData.Length; i++)
				SetChildLock(data.mChildData[i], false);
		}
		PlayerSettingsManager.Instance().Save();
	}

	/// <summary>
	/// Keeps the stage's lowest finish time and most stars.
	/// </summary>
	public virtual void SaveCareer(CareerChildData ccd, float time, int star)
	{
		if (ccd == null)
			return;
		float bestTime = GetBestTime(ccd.mCareerLevel, ccd.mChildId);
		if (time > 0 && (bestTime <= 0 || time < bestTime))
			bestTime = time;
		int bestStar = System.Math.Max(star, GetStarCount(ccd.mCareerLevel, ccd.mChildId));
		mRecordDict[GetRecordKey(ccd.mCareerLevel, ccd.mChildId)] = bestTime.ToString(System.Globalization.CultureInfo.InvariantCulture) + "|" + bestStar;
		PlayerSettingsManager.Instance().SetDictionary(mSaveKey + "_Record", mRecordDict);
		PlayerSettingsManager.Instance().Save();
	}

	/// <summary>
	/// 0 for a stage never finished.
	/// </summary>
	public virtual float GetBestTime(int level, int childId)
	{
		string[] record = GetRecord(level, childId);
		return record == null ? 0f : Convert.ToSingle(record[0], System.Globalization.CultureInfo.InvariantCulture);
	}

	public virtual int GetStarCount(int level, int childId)
	{
		string[] record = GetRecord(level, childId);
		return record == null ? 0 : Convert.ToInt32(record[1]);
	}

	public virtual ChanllengeData CareerChanllengeForPage(int matchType, CareerChildData ccd, LevelData levelData)
	{
		return MakeChanllengeData(ChanllengeType.Career, ccd, levelData);
	}

	public virtual void CareerChanllenge(int matchType, CareerChildData ccd, LevelData levelData)
	{
		CareerBegin(CareerChanllengeForPage(matchType, ccd, levelData));
	}

	public virtual void CareerBegin(ChanllengeData cd)
	{
		BeginMatch(cd, true);
	}

	/// <summary>
	/// Shows the stage's goal when its race starts.
	/// </summary>
	public virtual void ShowMatchToast(CareerChildData ccd)
	{
		if (ccd == null)
			return;
		SystemCaller.Instance().CreateToast(ccd.mMapDesc);
	}

	/// <summary>
	/// Called when a level's last race is won: the first time, the level's closing story is due.
	/// </summary>
	public virtual void RemindFinish(int level)
	{
		if (mFinishLevels.Contains(level))
			return;
		mFinishLevels.Add(level);
		PlayerSettingsManager.Instance().SetString(mSaveKey + "_Finish", string.Join(",", mFinishLevels.ConvertAll(x => x.ToString()).ToArray()));
		PlayerSettingsManager.Instance().Save();
		mRemindFinishLevel = level;
	}

	public virtual bool IsNeedRemindFinish()
	{
		return mRemindFinishLevel != 0;
	}

	/// <summary>
	/// Tells the closing story of the level finished last.
	/// </summary>
	public virtual void RemindFirstFinish()
	{
		int level = mRemindFinishLevel;
		mRemindFinishLevel = 0;
		UipTalking talking = Singleton<UiManager>.Instance().GetUiPage(typeof(UipTalking)) as UipTalking;
		if (talking)
			talking.RemindFinishLevel(level);
	}

	/// <summary>
	/// The next stage is locked: offers to unlock every stage.
	/// </summary>
	public virtual void RemindUnlock()
	{
		PurchaseUnlockAllMap();
	}

	public virtual void PurchaseUnlockAllMap()
	{
		PurchaseUnlockAllMap(UNLOCK_ALL_MSG);
	}

	/// <summary>
	/// Asks whether to buy "unlock all", with the given message as the question.
	/// </summary>
	public virtual void PurchaseUnlockAllMap(int msgId)
	{
		CallSysDialog call = new CallSysDialog();
		call.mTitle = GameMessageManager.Instance().GetString(1132);
		call.mText = GameMessageManager.Instance().GetString(msgId);
		call.mOKText = GameMessageManager.Instance().GetString(1020);
		call.mCancelText = GameMessageManager.Instance().GetString(1066);
		call.mOKCallBack = OrderUnlockAllMap;
		SystemCaller.Instance().CreateSysDialog(call);
	}

	/// <summary>
	/// Remembers a lost race of the first level, so that the car bag is offered after it.
	/// </summary>
	public virtual void UpdateLoseFirstGame(int childId)
	{
		mLoseFirstGameChild = childId;
	}

	/// <summary>
	/// After losing that first-level race, the high car bag is offered once, while it is on sale.
	/// </summary>
	public virtual void CheckCarBag(CareerChildData ccd, bool isWin)
	{
		if (isWin || ccd == null || ccd.mCareerLevel != 1 || ccd.mChildId != mLoseFirstGameChild)
			return;
		mLoseFirstGameChild = -1;
		if (PlayerInfoManager.Instance().IsHighCarBag() && PlayerInfoManager.Instance().IsRemindCar())
			PlayerInfoManager.Instance().RemindCar();
	}

	protected ChanllengeData MakeChanllengeData(ChanllengeType type, CareerChildData ccd, LevelData levelData)
	{
		ChanllengeData cd = new ChanllengeData();
		cd.mType = (int)type;
		cd.ccd = ccd;
		cd.levelData = levelData;
		return cd;
	}

	/// <summary>
	/// Starts the stage's race in its mode: 2 survival, 3 eliminate, others (1, and 4 the boss
	/// race) normal speed, with the stage's laps and AI cars.
	/// </summary>
	protected void BeginMatch(ChanllengeData cd, bool isStoryMode)
	{
		CareerChildData ccd = cd.ccd;
		CareerLevelData ai = ccd.mCareerLevelData;
		GameCtrlData ctrldata = new GameCtrlData();
		EGameCtrlMode mode;
		if (ccd.mMatchType == 2)
		{
			SurvivalGameData data = new SurvivalGameData();
			data.mTotalLap = ccd.mLap;
			// The loosest star time is the time limit.
			data.mTotalTime = ccd.mTime[ccd.mTime.Length - 1];
			data.mCCD = ccd;
			data.mIsStoryMode = isStoryMode;
			ctrldata.SetObject("Survival", data);
			mode = EGameCtrlMode.Survival;
		}
		else if (ccd.mMatchType == 3)
		{
			EliminateGameData data = new EliminateGameData();
			data.mTotalLap = ccd.mLap;
			data.mAiCount = ai.mAiCount;
			data.mAiCarList = ai.mAiCarList;
			data.mAiParam = ai.mAiSpeed;
			data.mAiParam2 = ai.mAiBehindAdd;
			// An eliminate stage's times are its warm-up and the time between two eliminations.
			data.mWarmUpTime = ccd.mTime[0];
			data.mCheckTime = ccd.mTime[1];
			data.mCCD = ccd;
			data.mIsStoryMode = isStoryMode;
			ctrldata.SetObject("Eliminate", data);
			mode = EGameCtrlMode.Eliminate;
		}
		else
		{
			NormalSpeedGameData data = new NormalSpeedGameData();
			data.mTotalLap = ccd.mLap;
			data.mAiCount = ai.mAiCount;
			data.mAiCarList = ai.mAiCarList;
			data.mAiParam = ai.mAiSpeed;
			data.mAiParam2 = ai.mAiBehindAdd;
			data.mCCD = ccd;
			data.mIsStoryMode = isStoryMode;
			ctrldata.SetObject("NormalSpeed", data);
			mode = EGameCtrlMode.NormalSpeed;
		}
		if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying)
			Singleton<GameCtrlManager>.Instance().AbortNowMatch();
		Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetMode(mode);
		if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch(cd.levelData, ctrldata))
			Debug.Log("Cant start Match-" + cd.levelData.GetLevelID());
	}

	private bool OrderUnlockAllMap(object obj)
	{
		PurchaseManager.Instance().OrderItem((int)EIAPAction.PurchaseOther_UnlockAll);
		return true;
	}

	private string GetLockKey()
	{
		return mSaveKey + "_Lock_{0}_{1}";
	}

	private string GetRecordKey(int level, int childId)
	{
		return level + "_" + childId;
	}

	private string[] GetRecord(int level, int childId)
	{
		string key = GetRecordKey(level, childId);
		if (!mRecordDict.ContainsKey(key))
			return null;
		return mRecordDict[key].Split('|');
	}

	private bool IsLockable(CareerData data, CareerChildData child)
	{
		// A stage that opens a level is only lockable when its level follows another one.
		return child.mChildId != 0 || (IsChained() && data.mLevel != 1);
	}

	/// <summary>
	/// On the first run every lockable stage is saved locked; after that each stage's saved flag
	/// holds. GameConfigHelper leaves a level's first stage open, so it is set here.
	/// </summary>
	private void LoadLockState()
	{
		bool firstRun = !PlayerSettingsManager.Instance().GetBoolean(mSaveKey + "_LockInit", false);
		foreach (CareerData data in mCareerDict.Values)
		{
			for (int i = 0; i < data.mChildData.Length; i++)
			{
				CareerChildData child = data.mChildData[i];
				if (!IsLockable(data, child))
					continue;
				if (firstRun)
					SetChildLock(child, true);
				else if (child.mChildId == 0)
					SetChildLock(child, PlayerSettingsManager.Instance().GetBoolean(StringEx.ComposeString(GetLockKey(), child.mCareerLevel, child.mChildId), true));
			}
			data.mIsLock = IsChained() && data.mChildData.Length > 0 && data.mChildData[0].mIsLock;
		}
		if (firstRun)
		{
			PlayerSettingsManager.Instance().SetBoolean(mSaveKey + "_LockInit", true);
			PlayerSettingsManager.Instance().Save();
		}
	}

	private void SetChildLock(CareerChildData child, bool isLock)
	{
		child.mIsLock = isLock;
		PlayerSettingsManager.Instance().SetBoolean(StringEx.ComposeString(GetLockKey(), child.mCareerLevel, child.mChildId), isLock);
		if (child.mChildId == 0 && IsChained())
			mCareerDict[child.mCareerLevel].mIsLock = isLock;
	}
}
