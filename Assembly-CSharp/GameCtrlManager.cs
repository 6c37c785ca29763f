using System;
using UnityEngine;

/// <summary>
/// Runs the game control in play (the main menu or a race mode) and starts the next: a new
/// control's level is loaded through the engine; once it is there, the game's main object runs
/// its scene start again (HotBloodRacing's OnEnable), which tells this manager that the scene is
/// loaded, and the new control hears OnGameLoaded (the old one was destroyed with its scene); it
/// is updated each frame from then on. A match
/// is begun in the mode that the main menu's data names, with the data that the caller gives;
/// an aborted match goes back to the main menu, which opens the page that was asked for. It also
/// hands out each mode's data, and tells the in-race page of lap changes.
/// </summary>
[Serializable]
public class GameCtrlManager : Singleton<GameCtrlManager>
{
	// Scenes are not written: the menu's level and the race modes' level hold only what the
	// controls make.
	public const string MAIN_MENU_LEVEL = "MainMenu";
	public const string RACE_LEVEL = "Race";
	private const string RACE_PAGE = "UipInRace";
	// Laps of a race whose data gives none.
	private const int DEFAULT_TOTAL_ROUND = 3;

	/// <summary>
	/// The main menu's choices for the next match: its mode, and the page to open on coming back.
	/// </summary>
	[Serializable]
	public class MainMenuData
	{
		public string mOpenPageName = string.Empty;
		public EGameCtrlMode mMode = EGameCtrlMode.NotPlaying;

		public virtual void SetOpenPage(Type pageType)
		{
			mOpenPageName = pageType.ToString();
		}

		public virtual string GetOpenPage()
		{
			return mOpenPageName;
		}

		public virtual void ClearOpenPage()
		{
			mOpenPageName = string.Empty;
		}

		public virtual void SetMode(EGameCtrlMode mode)
		{
			mMode = mode;
		}

		public virtual EGameCtrlMode GetMode()
		{
			return mMode;
		}
	}

	/// <summary>
	/// Each race mode's map in play and its laps when the match's data gives none.
	/// </summary>
	[Serializable]
	public class NormalSpeedModeData
	{
		public LevelData mLevelData;
		public int mTotalRound = DEFAULT_TOTAL_ROUND;
	}

	[Serializable]
	public class EliminateModeData
	{
		public LevelData mLevelData;
		public int mTotalRound = DEFAULT_TOTAL_ROUND;
	}

	[Serializable]
	public class SurvivalModeData
	{
		public LevelData mLevelData;
		public int mTotalRound = DEFAULT_TOTAL_ROUND;
	}

	[Serializable]
	public class RankModeData
	{
		public LevelData mLevelData;
		public uint mTotalRound = DEFAULT_TOTAL_ROUND;
	}

	[Serializable]
	public class GoldModeData
	{
		public LevelData mLevelData;
		public int mTotalRound = DEFAULT_TOTAL_ROUND;
	}

	private GameCtrl			mCurGameCtrl;
	private GameCtrlData		mCurGameCtrlData;
	private GameCtrl			mNextGameCtrl;
	private GameCtrlData		mNextGameCtrlData;
	private string				mNextLevelName;
	private bool				mSceneLoaded;
	private bool				mLoadingScene;
	private bool				mCanBack;
	private float				mPauseUpdateTime;
	private float				mPauseLateUpdateTime;

	private MainMenuData		mMainMenuData = new MainMenuData();
	private NormalSpeedModeData	mNormalSpeedModeData = new NormalSpeedModeData();
	private EliminateModeData	mEliminateModeData = new EliminateModeData();
	private SurvivalModeData	mSurvivalModeData = new SurvivalModeData();
	private RankModeData		mRankModeData = new RankModeData();
	private GoldModeData		mGoldModeData = new GoldModeData();

	#region Controls
	/// <summary>
	/// The control waits for its level, which loads at the end of this frame; until it says
	/// EndLoadScene the back key does nothing.
	/// </summary>
	public virtual void BeginNewGameCtrl(GameCtrl gameCtrl)
	{
		BeginGameCtrl(gameCtrl, null);
	}

	private void BeginGameCtrl(GameCtrl gameCtrl, GameCtrlData data)
	{
		mNextGameCtrl = gameCtrl;
		mNextGameCtrlData = data;
		mNextLevelName = gameCtrl.GetMode() == EGameCtrlMode.NotPlaying ? MAIN_MENU_LEVEL : RACE_LEVEL;
		mLoadingScene = true;
		mCanBack = false;
		HotBloodRacing.Instance().OnBeforeSceneDestroy();
		Application.LoadLevel(mNextLevelName);
	}

	private bool IsNextLevelLoaded()
	{
		return mNextGameCtrl != null && !Application.isLoadingLevel && Application.loadedLevelName == mNextLevelName;
	}

	/// <summary>
	/// The pending control's level is loaded: the main object begins the new scene, which tells
	/// this manager (OnGameSceneLoaded).
	/// </summary>
	private void BeginLoadedScene()
	{
		if (!IsNextLevelLoaded() || mSceneLoaded)
			return;
		HotBloodRacing game = HotBloodRacing.Instance();
		game.enabled = false;
		game.enabled = true;
	}

	/// <summary>
	/// Once its scene has begun, the control before the pending one is destroyed (if its scene
	/// did not already tell it) and the new one starts.
	/// </summary>
	private void StartNextGameCtrl()
	{
		if (!mSceneLoaded)
			return;
		mSceneLoaded = false;
		DestroyCurGameCtrl();
		mCurGameCtrl = mNextGameCtrl;
		mCurGameCtrlData = mNextGameCtrlData;
		mNextGameCtrl = null;
		mNextGameCtrlData = null;
		mCurGameCtrl.SetLoadedScene(true);
		mCurGameCtrl.OnGameLoaded();
	}

	private void DestroyCurGameCtrl()
	{
		if (mCurGameCtrl != null && mCurGameCtrl.HasLoadedScene())
		{
			mCurGameCtrl.SetLoadedScene(false);
			mCurGameCtrl.OnGameDestroy();
		}
	}

	/// <summary>
	/// A match in the mode that the main menu's data names, on that map, with the caller's data
	/// for its control (under the mode's name); false when that mode has no race.
	/// </summary>
	public virtual bool BeginNewMatch(LevelData levelData, GameCtrlData data)
	{
		GameCtrl gameCtrl;
		switch (mMainMenuData.GetMode())
		{
		case EGameCtrlMode.NormalSpeed:
			mNormalSpeedModeData.mLevelData = levelData;
			gameCtrl = new GCNormalSpeed();
			break;
		case EGameCtrlMode.Eliminate:
			mEliminateModeData.mLevelData = levelData;
			gameCtrl = new GCEliminate();
			break;
		case EGameCtrlMode.Survival:
			mSurvivalModeData.mLevelData = levelData;
			gameCtrl = new GCSurvival();
			break;
		case EGameCtrlMode.Rank:
			mRankModeData.mLevelData = levelData;
			gameCtrl = new GCRank();
			break;
		case EGameCtrlMode.Gold:
			mGoldModeData.mLevelData = levelData;
			gameCtrl = new GCGoldMode();
			break;
		default:
			return false;
		}
		BeginGameCtrl(gameCtrl, data);
		return true;
	}

	/// <summary>
	/// The match is torn down and begun again with the same data.
	/// </summary>
	public virtual void RestartMatch()
	{
		mCurGameCtrl.OnAbortMatch();
		mCurGameCtrl.OnRestartMatch();
	}

	/// <summary>
	/// The match is torn down and the main menu comes back.
	/// </summary>
	public virtual void AbortMatch()
	{
		mCurGameCtrl.OnAbortMatch();
		BeginNewGameCtrl(new GCStandaloneMain());
	}

	/// <summary>
	/// The match is torn down at once, for another to be begun in its place.
	/// </summary>
	public virtual void AbortNowMatch()
	{
		mCurGameCtrl.OnAbortMatch();
	}

	public virtual void EndLoadScene()
	{
		mLoadingScene = false;
	}

	public virtual void SetCanBack(bool canBack)
	{
		mCanBack = canBack;
	}

	public virtual bool IsCanBack()
	{
		return mCanBack && !mLoadingScene;
	}

	public virtual EGameCtrlMode GetCurMode()
	{
		return mCurGameCtrl != null ? mCurGameCtrl.GetMode() : EGameCtrlMode.NotPlaying;
	}

	public virtual GameCtrl GetCurGameCtrl()
	{
		return mCurGameCtrl;
	}

	public virtual GameCtrl GetNextGameCtrl()
	{
		return mNextGameCtrl;
	}

	public virtual GameCtrlData GetCurGameCtrlData()
	{
		return mCurGameCtrlData;
	}
	#endregion

	#region Mode data
	public virtual MainMenuData GetDataMainMenu()
	{
		return mMainMenuData;
	}

	public virtual NormalSpeedModeData GetDataNormalSpeedMode()
	{
		return mNormalSpeedModeData;
	}

	public virtual EliminateModeData GetDataEliminateMode()
	{
		return mEliminateModeData;
	}

	public virtual SurvivalModeData GetDataSurvivalMode()
	{
		return mSurvivalModeData;
	}

	public virtual RankModeData GetDataRankMode()
	{
		return mRankModeData;
	}

	public virtual GoldModeData GetDataGoldMode()
	{
		return mGoldModeData;
	}
	#endregion

	#region Frames and scenes
	public virtual void FixedUpdate(float deltaTime)
	{
		if (mCurGameCtrl != null && mCurGameCtrl.HasLoadedScene())
			mCurGameCtrl.OnFixedUpdate(deltaTime);
	}

	public virtual void Update(float deltaTime)
	{
		mPauseUpdateTime = Time.realtimeSinceStartup;
		BeginLoadedScene();
		StartNextGameCtrl();
		if (mCurGameCtrl != null && mCurGameCtrl.HasLoadedScene())
			mCurGameCtrl.OnUpdate(deltaTime);
	}

	public virtual void LateUpdate(float deltaTime)
	{
		mPauseLateUpdateTime = Time.realtimeSinceStartup;
		if (mCurGameCtrl != null && mCurGameCtrl.HasLoadedScene())
			mCurGameCtrl.OnLateUpdate(deltaTime);
	}

	/// <summary>
	/// While time stands still the menus still run: the real time since the last update.
	/// </summary>
	public virtual float BeginPauseUpdate()
	{
		float deltaTime = Time.realtimeSinceStartup - mPauseUpdateTime;
		mPauseUpdateTime = Time.realtimeSinceStartup;
		return deltaTime;
	}

	public virtual float BeginPauseLateUpdate()
	{
		float deltaTime = Time.realtimeSinceStartup - mPauseLateUpdateTime;
		mPauseLateUpdateTime = Time.realtimeSinceStartup;
		return deltaTime;
	}

	public virtual void OnGameSceneLoaded()
	{
		mSceneLoaded = IsNextLevelLoaded();
	}

	/// <summary>
	/// The scene's objects are gone: so is the control's scene.
	/// </summary>
	public virtual void OnGameSceneDestroy()
	{
		DestroyCurGameCtrl();
	}
	#endregion

	#region Laps
	public virtual void OnLapChange()
	{
		HostPlayer host = Singleton<PlayerManager>.Instance().GetHostPlayer();
		UiPage page = Singleton<UiManager>.Instance().GetUiPage(RACE_PAGE);
		if (host != null && page)
			page.UpdateLap(host.GetRaceInfo().GetCurLap());
	}

	public virtual void OnTotalLapChange()
	{
		UiPage page = Singleton<UiManager>.Instance().GetUiPage(RACE_PAGE);
		if (page)
			page.UpdateTotalLap(Singleton<RaceManager>.Instance().GetRace().GetTotalLap());
	}
	#endregion
}
