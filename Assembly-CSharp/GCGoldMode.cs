/*
 * Runs a single-player timed coin race, from level load to payout. OnGameLoaded builds the level,
 * host craft, cameras and UI pages, and schedules the first RaceWaitTimer wait. From there the
 * controller moves through EState as each wait's callback returns to OnRaceWaitTimer and schedules
 * the next one: loading screen drop, pre-start wait, start countdown, then play. Both a host
 * finish (OnRaceFinish) and CountEnd lead to MatchFinish, which freezes the race, pops a chest
 * and, after two more waits, pays and shows the result. OnUpdate ticks the timers and managers
 * each frame, gated by the current state, and OnAbortMatch tears everything down from any state.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Controller for the timed coin race. Its flow runs through RaceWaitTimer callbacks: each Begin
/// call carries an ETimerType as an integer that OnRaceWaitTimer casts back.
/// </summary>
[Serializable]
public class GCGoldMode : GameCtrl, INotifyMatchBeginCountDown, INotifyRaceHander, INotifyRaceWaitTimer, ICountDown
{
	/// <summary>
	/// The declaration order is relied on: OnUpdate tests `&gt;= Playing`, so Playing, MatchOver,
	/// Finish and FinishEnd all keep scene hinders updating. Inserting a value before Playing, or
	/// reordering these, changes which states pass that test.
	/// </summary>
	[Serializable]
	public enum EState
	{
		None,
		PreCreateEffect,
		SkipLoading,
		WaitCountDown,
		Playing,
		MatchOver,
		Finish,
		FinishEnd,
	}

	/// <summary>
	/// Each value is cast to int when passed to RaceWaitTimer.Begin and cast back in
	/// OnRaceWaitTimer. Changing a value's position changes which branch an already scheduled wait
	/// runs.
	/// </summary>
	[Serializable]
	public enum ETimerType
	{
		PreCreateEffect,
		BeginWait,
		ResultWait,
		MatchTimeOut,
		DeleteEffect,
		WaitForEndRace,
		ShowResult
	}

	private readonly float RESULT_WAIT_TO_CONTINUE;

	/// <summary>
	/// Carries the phase sequence: each OnRaceWaitTimer branch that schedules the next step calls
	/// Begin on this timer, so the phases run one after another. It is created with this controller
	/// as the target, so all of its callbacks land in OnRaceWaitTimer.
	/// </summary>
	private RaceWaitTimer mRaceWaitTimer;

	private UipGameCountDown mUipGameCountDown;

	private ResetCraftBehave mResetCraftBehave;

	private LapTips mLapTips;

	/// <summary>
	/// Also created with this controller, so its expiries also go through OnRaceWaitTimer. It is
	/// ticked in OnUpdate and ended in OnAbortMatch like the main timer.
	/// </summary>
	private RaceWaitTimer mEffectTimer;

	private uint mFinishEffectId;

	private GCGoldMode.EState mMatchState;

	private WindLineGenerator mWindLineGenerator;

	private GoldGameData mGCData;

	private UipInRace mUipInGame;

	private UipGoldResult mGameResult;

	private UipMatchResult mMatchResult;

	/// <summary>
	/// The survival page serves as the match clock. It is loaded with mGCData.mTotalTime and kept
	/// stopped until OnMatchBeginCountDown starts it.
	/// </summary>
	private UipSurvival mGameCountDown;

	public GCGoldMode()
	{
		this.RESULT_WAIT_TO_CONTINUE = 3f;
		this.mMatchState = GCGoldMode.EState.None;
		base.SetMode(EGameCtrlMode.Gold);
	}

	private void SetState(GCGoldMode.EState state)
	{
		this.mMatchState = state;
	}

	private GCGoldMode.EState GetState()
	{
		return this.mMatchState;
	}

	/// <summary>
	/// Only in FinishEnd does a touch abort the match and leave. That state is reached solely
	/// through the ResultWait branch, after the payout in MatchResult.
	/// </summary>
	private void FinishCheck()
	{
		if (this.GetState() != GCGoldMode.EState.FinishEnd)
		{
			return;
		}
		if (InputManager.Instance().IsAnyTouch())
		{
			Singleton<GameCtrlManager>.Instance().AbortMatch();
		}
	}

	public override void OnGameLoaded()
	{
		// The timer has to exist before the state and first wait are set further down. OnUpdate
		// checks it for null, so frames before this point are harmless.
		this.mRaceWaitTimer = new RaceWaitTimer(this);
		this.mUipGameCountDown = (UipGameCountDown)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGameCountDown));
		// Registers this controller, so the countdown page calls OnMatchBeginCountDown when the
		// visible start countdown ends.
		this.mUipGameCountDown.SetNotifyMatchBeginCountDown(this);
		this.mLapTips = new LapTips();
		this.mLapTips.PreCreated();
		this.mEffectTimer = new RaceWaitTimer(this);
		GameCtrlManager.GoldModeData dataGoldMode = Singleton<GameCtrlManager>.Instance().GetDataGoldMode();
		GameCtrlData curGameCtrlData = Singleton<GameCtrlManager>.Instance().GetCurGameCtrlData();
		this.mGCData = (GoldGameData)curGameCtrlData.GetObject("Gold");
		LevelData mLevelData = dataGoldMode.mLevelData;
		// Returning here, or at any later early return, skips the first timer wait. The phase
		// sequence then never starts and the loading screen is never dropped by this controller.
		if (this.mGCData == null)
		{
			Debug.LogError("Missing GameData");
			return;
		}
		this.mGameCountDown = (UipSurvival)Singleton<UiManager>.Instance().GetUiPage(typeof(UipSurvival));
		// Unity's bool conversion is false both for a null reference and for a destroyed page.
		if (!this.mGameCountDown)
		{
			Debug.LogError("Missing Survival Page");
			return;
		}
		// Stopping right after setting the total time keeps the clock from running during loading
		// and the start countdown.
		this.mGameCountDown.Register(this);
		this.mGameCountDown.SetTotalTime(this.mGCData.mTotalTime);
		this.mGameCountDown.StopCountDown();
		// A zero lap count in the match data falls back to the mode default. For example,
		// mTotalLap 0 with mTotalRound 3 gives 3 laps, while mTotalLap 2 gives 2.
		int lapCount = (this.mGCData.mTotalLap == 0) ? dataGoldMode.mTotalRound : this.mGCData.mTotalLap;
		Singleton<LevelManager>.Instance().LoadSPLevel(mLevelData.GetLevelID(), this.mGCData.mCCD.mIsForward);
		Singleton<SceneDirectorManager>.Instance().CreateLevelDirector(this.mGCData.mCCD);
		Singleton<SceneDirectorManager>.Instance().OnScenceInit();
		Singleton<RaceManager>.Instance().ReadyNewRace(lapCount);
		IndicatorManager.Instance().LoadIndicator(mLevelData.mSettingName);
		RandomSceneItemManager.Instance().LoadGPGoldMode(mLevelData.GetLevelID(), this.mGCData.mCCD.mIsForward);
		Player player = Singleton<PlayerManager>.Instance().CreateHostPlayer();
		if (player == null)
		{
			Debug.LogError("Can't create host player");
		}
		int selectedCarId = GarageManager.Instance().GetSelectedCarId();
		TraceHostPlayerPlayerCraft traceHostPlayerPlayerCraft = TraceHostPlayerPlayerCraft.CreateObj(selectedCarId, false);
		traceHostPlayerPlayerCraft.SetCraftSound(true);
		player.SetPlayerCraft(traceHostPlayerPlayerCraft);
		traceHostPlayerPlayerCraft.CreateShadow("Prefabs/CraftShadow");
		traceHostPlayerPlayerCraft.SetShowDrift(true);
		RealTimeCubeMapManager.Instance().CreateRenderTexObject(traceHostPlayerPlayerCraft, traceHostPlayerPlayerCraft.GetNative());
		CarPhy.CarParam nowCarParam = CarDataManager.Instance().GetNowCarParam(selectedCarId);
		if (nowCarParam == null)
		{
			Debug.Log("Missing CarParam");
			return;
		}
		traceHostPlayerPlayerCraft.GetCarAi().SetCarParam(nowCarParam);
		TraceHostPlayerController traceHostPlayerController = traceHostPlayerPlayerCraft.GetController() as TraceHostPlayerController;
		if (traceHostPlayerController != null)
		{
			traceHostPlayerController.mBanlanceSpeedPercent = nowCarParam.GetSpeedPercent();
		}
		StartPoint[] mStartpointList = Singleton<LevelManager>.Instance().GetCurrentLevel().GetStartpointList();
		if (mStartpointList.Length <= 0)
		{
			Debug.LogError("sp List overflow!");
			return;
		}
		StartPoint startPoint = mStartpointList[0];
		if (startPoint != null)
		{
			traceHostPlayerPlayerCraft.SetPosition(startPoint.GetPoint());
			traceHostPlayerPlayerCraft.ResetDirection(startPoint.GetRotation());
			traceHostPlayerPlayerCraft.CalculateTrace(true, startPoint, lapCount);
		}
		// Holds the craft at the start point until OnMatchBeginCountDown clears the flag.
		traceHostPlayerPlayerCraft.SetWaitForStart(true);
		CameraManager.Instance().BeginPlayerCamera(traceHostPlayerPlayerCraft.GetCarBodyNode());
		CameraManager.Instance().BeginSmallMapCamera(traceHostPlayerPlayerCraft.GetNative());
		Singleton<ScreenEffectManager>.Instance().AddScreenCamera(Camera.main);
		this.mWindLineGenerator = new WindLineGenerator();
		this.mWindLineGenerator.BeginShow(traceHostPlayerPlayerCraft);
		Singleton<PlayerManager>.Instance().ReadyNewRace();
		Singleton<PlayerRankManager>.Instance().ReadyNewRace();
		Singleton<RaceHandlerManager>.Instance().ReadyNewRace(this);
		Singleton<RaceHandlerManager>.Instance().InitAllPlayerRace();
		Singleton<GameCtrlManager>.Instance().OnLapChange();
		Singleton<GameCtrlManager>.Instance().OnTotalLapChange();
		// PreCreateEffect fires after 1 second to drop the loading screen.
		this.SetState(GCGoldMode.EState.PreCreateEffect);
		this.mRaceWaitTimer.Begin(1f, (int)ETimerType.PreCreateEffect);
		this.mSetting.mCanPause = true;
		this.mSetting.mShowSpeed = true;
		this.mSetting.mShowRank = true;
		this.mSetting.mShowSmallMap = true;
		this.mSetting.mShowEnemyPos = true;
		this.mSetting.mShowMatchTime = false;
		this.mSetting.mShowLap = false;
		this.mSetting.mShowItemColumn = true;
		this.mSetting.mShowN2OPower = true;
		this.mSetting.mEnableReset = true;
		// On-screen steering is turned off when gravity (tilt) control is active.
		this.mSetting.mEnableScreenCtrl = !GravityManager.Instance().GetGravity();
		// Has to come after all mSetting fields are filled, so the HUD reflects them.
		base.ApplySetting();
		CarEffectManager.Instance().InitEffects();
		this.mGameResult = (UipGoldResult)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGoldResult));
		if (!this.mGameResult)
		{
			Debug.LogError("No Page Call UipGoldResult");
		}
		this.mUipInGame = (UipInRace)(Singleton<UiManager>.Instance().GetUiPage("UipInRace") as UipInRace);
		this.mMatchResult = (UipMatchResult)Singleton<UiManager>.Instance().GetUiPage(typeof(UipMatchResult));
		Singleton<PlayerRankManager>.Instance().UpdateUIShow();
		Singleton<RaceSampleManager>.Instance().CalculateRaceSample();
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 14, 1u);
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 15, 1u);
		if (this.mUipInGame)
		{
			this.mUipInGame.ShowRacingProgress(false);
		}
	}

	public virtual void EndRace()
	{
		ScreenControlManager.Instance().SetActivity(false);
		Singleton<SmallMapManager>.Instance().SetActivity(false);
		Singleton<PlayerRankManager>.Instance().SetActivity(false);
		CarEffectManager.Instance().Clear();
		if (this.mWindLineGenerator != null)
		{
			this.mWindLineGenerator.EndShow();
		}
		Singleton<RaceHandlerManager>.Instance().EndRace();
		Singleton<RaceManager>.Instance().EndRace();
	}

	/// <summary>
	/// The Playing guard makes this run at most once per race. A second call, for example from the
	/// clock after the host has finished, only logs an error and returns. Non-host players are
	/// driven to finish; the host only stops. The state becomes MatchOver last, which is what
	/// MatchResult requires.
	/// </summary>
	private void MatchOver()
	{
		if (this.GetState() != GCGoldMode.EState.Playing)
		{
			Debug.LogError("Match mot playing!! Cur State: " + this.GetState());
			return;
		}
		Singleton<PlayerManager>.Instance().ForeachPlayerDo(delegate(Player player)
		{
			player.GetPlayerCraft().SetFinishMatch(true);
			if (!player.IsHost())
			{
				player.StartFinish();
			}
			return true;
		});
		if (this.mUipInGame && this.mUipInGame.IsVisible())
		{
			this.mUipInGame.Hide();
		}
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (hostPlayer != null)
		{
			hostPlayer.GetPlayerCraft().SetCraftSound(false);
			bool isWin = true;
			this.mMatchResult.Show();
			if (isWin)
			{
				this.mMatchResult.ShowSuccess();
			}
			else
			{
				this.mMatchResult.ShowFailed();
			}
		}
		CarEffectManager.Instance().Clear();
		this.EndRace();
		this.SetState(GCGoldMode.EState.MatchOver);
	}

	/// <summary>
	/// Requires MatchOver, so it only runs after MatchOver. It converts the host's collected money
	/// through GoldModeManager, adds the bonus, shows the quick result and credits the wallet with
	/// the total.
	/// </summary>
	private void MatchResult()
	{
		if (this.GetState() != GCGoldMode.EState.MatchOver)
		{
			Debug.LogError("EState mot MatchOver!! Cur State: " + this.GetState());
			return;
		}
		if (this.mGameCountDown)
		{
			this.mGameCountDown.StopCountDown();
		}
		if (this.mUipInGame)
		{
			if (this.mUipInGame.IsVisible())
			{
				this.mUipInGame.Hide();
			}
			this.mUipInGame.ClearUi();
		}
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (hostPlayer != null)
		{
			// `money` is the amount after conversion. Everything below, including the wallet
			// credit and the coin achievement, uses `money` after the bonus is added.
			int money = Singleton<GoldModeManager>.Instance().GoldMatchResult(hostPlayer.GetMoney());
			int bonus = 0;
			bool isWin = true;
			if (isWin)
			{
				Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.Finish);
			}
			else
			{
				Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.NotFinish);
			}
			bonus = this.CalculateAdditionMoney(money);
			money += bonus;
			this.mGameResult.ShowQuickResult(isWin, false, this.mGCData.mTotalTime, 1, hostPlayer.GetChest(), money, this.mGCData.mTotalTime);
			WalletManager.Instance().MoneyAddition(money);
			if (this.mGameCountDown)
			{
				this.mGameCountDown.StopCountDown();
				this.mGameCountDown.Hide();
			}
			this.SetState(GCGoldMode.EState.Finish);
			// ResultWait moves the state to FinishEnd, after which FinishCheck accepts a touch to
			// leave.
			this.OnRaceWaitTimer((int)ETimerType.ResultWait);
			if (isWin)
			{
				AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 1u);
				TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor, 14, 1u);
				TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor, 15, 1u);
			}
			AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_CoinPick, (uint)money);
			TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Get, 1, (uint)money);
		}
	}

	/// <summary>
	/// The privilege part is what CalculateRaceReward adds on top of the base. The skill part is
	/// the base times the character's gold ratio, and the sum is truncated to int. For example, a
	/// base of 100, a reward of 120 and a ratio of 0.15 give 20 + 15 = 35, so MatchResult pays 135.
	/// </summary>
	private int CalculateAdditionMoney(int getMoney)
	{
		int privilegeBonus = PrivilegeManager.Instance().CalculateRaceReward(EAdditionReward.AR_GoldCoin, getMoney) - getMoney;
		return (int)(privilegeBonus + getMoney * CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_GoldAdd));
	}

	/// <summary>
	/// WaitForEndRace fires 2 seconds later. Going back is disabled so the player
	/// cannot leave while the result flow runs.
	/// </summary>
	private void MatchFinish()
	{
		this.MatchOver();
		this.mRaceWaitTimer.Begin(2f, (int)ETimerType.WaitForEndRace);
		Singleton<GameCtrlManager>.Instance().SetCanBack(false);
	}

	public override void OnGameDestroy()
	{
		RealTimeCubeMapManager.Instance().OnBeforDestoryScene();
		ObjectLoader.UnLoad();
		RandomSceneItemManager.Instance().OnGameDestroy();
		Singleton<RaceSampleManager>.Instance().ClearSampleList();
		GravityManager.Instance().SaveGravity();
		Singleton<EnvironmentEffectManager>.Instance().OnBeforeDestory();
		Singleton<SceneDirectorManager>.Instance().Terminate();
	}

	/// <summary>
	/// The timers tick first, so a callback that changes state takes effect within the same frame's
	/// checks below.
	/// </summary>
	public override void OnUpdate(float deltaTime)
	{
		if (this.mRaceWaitTimer != null)
		{
			this.mRaceWaitTimer.Update(deltaTime);
		}
		if (this.mEffectTimer != null)
		{
			this.mEffectTimer.Update(deltaTime);
		}
		Singleton<AnimCameraManager>.Instance().Update(deltaTime);
		if (Singleton<PlayerManager>.Instance() != null)
		{
			Singleton<PlayerManager>.Instance().Update(deltaTime);
		}
		CameraManager.Instance().Update(deltaTime);
		// Race and handler updates pause only while exactly in MatchOver. Before the start, and
		// again in Finish and FinishEnd, they keep running.
		if (this.GetState() != GCGoldMode.EState.MatchOver)
		{
			Singleton<RaceManager>.Instance().Update(deltaTime);
			Singleton<RaceHandlerManager>.Instance().Update(deltaTime);
		}
		if (this.mWindLineGenerator != null)
		{
			this.mWindLineGenerator.Update();
		}
		// Missiles update only during live play, so they freeze from MatchOver onward and after an
		// abort resets the state to None.
		if (this.GetState() == GCGoldMode.EState.Playing)
		{
			Singleton<MissileManager>.Instance().Update(deltaTime);
		}
		if (this.GetState() >= GCGoldMode.EState.Playing)
		{
			Singleton<SceneHinderManager>.Instance().Update(deltaTime);
		}
	}

	public override void OnLateUpdate(float deltaTime)
	{
		RealTimeCubeMapManager.Instance().LateUpdate(deltaTime);
		Singleton<EnvironmentEffectManager>.Instance().LateUpdate(deltaTime);
		Singleton<SceneDirectorManager>.Instance().LateUpdate(deltaTime);
		IndicatorManager.Instance().Update(deltaTime);
	}

	/// <summary>
	/// Puts the same mGCData under the "Gold" key that OnGameLoaded reads, so the restart uses
	/// identical time, laps and career data.
	/// </summary>
	public override void OnRestartMatch()
	{
		GameCtrlManager.GoldModeData dataGoldMode = Singleton<GameCtrlManager>.Instance().GetDataGoldMode();
		GameCtrlData gameCtrlData = new GameCtrlData();
		gameCtrlData.SetObject("Gold", this.mGCData);
		if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch(dataGoldMode.mLevelData, gameCtrlData))
		{
			Debug.LogError("can not restart");
		}
	}

	public override void OnAbortMatch()
	{
		// Resetting to None first stops the state-gated updates in OnUpdate, for missiles and
		// scene hinders, from touching objects that are being released below.
		this.SetState(GCGoldMode.EState.None);
		Singleton<MissileManager>.Instance().Release();
		ObjectLoader.UnLoad();
		IndicatorManager.Instance().OnEndScene();
		Singleton<SceneHinderManager>.Instance().ClearUp();
		RandomSceneItemManager.Instance().OnGameDestroy();
		Singleton<RaceSampleManager>.Instance().ClearSampleList();
		GravityManager.Instance().SaveGravity();
		if (this.mUipInGame)
		{
			if (this.mUipInGame.IsVisible())
			{
				this.mUipInGame.Hide();
			}
			this.mUipInGame.ClearUi();
		}
		this.EndRace();
		if (this.mGameResult && this.mGameResult.IsVisible())
		{
			this.mGameResult.Hide();
		}
		// Ending pending waits prevents a later OnRaceWaitTimer callback from acting on a
		// torn-down scene.
		if (this.mRaceWaitTimer != null && this.mRaceWaitTimer.IsBegin())
		{
			this.mRaceWaitTimer.End();
		}
		if (this.mUipGameCountDown && this.mUipGameCountDown.IsBegin())
		{
			this.mUipGameCountDown.EndCountDown();
		}
		if (this.mEffectTimer != null && this.mEffectTimer.IsBegin())
		{
			this.mEffectTimer.End();
		}
		this.mLapTips.Deactivate();
		Singleton<AnimCameraManager>.Instance().OnSceneDestroy();
		CameraManager.Instance().EndPlayerCamera();
		CameraManager.Instance().EndSmallMapCamera();
		Singleton<SmallMapManager>.Instance().SetActivity(false);
		Singleton<PlayerManager>.Instance().DeleteAllPlayer();
		Singleton<LevelManager>.Instance().UnLoadLevel();
	}

	public virtual void OnRaceNewLap(Player player)
	{
	}

	/// <summary>
	/// Every finishing player is ranked and frozen, but only the host's finish ends the match
	/// through MatchFinish.
	/// </summary>
	public virtual void OnRaceFinish(Player player)
	{
		Singleton<PlayerRankManager>.Instance().AddFinishPlayer(player);
		player.GetPlayerCraft().SetFinishMatch(true);
		if (player.IsHost())
		{
			this.MatchFinish();
		}
		if (this.mUipInGame)
		{
			this.mUipInGame.UnregisterRacePlayer(player);
		}
	}

	public virtual void OnRaceShowReverseTip(Player player)
	{
	}

	public virtual void OnRaceHideReverseTip(Player player)
	{
	}

	public virtual void OnRaceResetCheckpoint(Player player)
	{
		// Only the host's reset runs the reset behaviour, and only once mResetCraftBehave has been
		// assigned.
		if (RuntimeServices.EqualityOperator(player, Singleton<PlayerManager>.Instance().GetHostPlayer()) && this.mResetCraftBehave != null)
		{
			this.mResetCraftBehave.Start(player);
		}
	}

	/// <summary>
	/// Called by the start countdown page registered in OnGameLoaded. It releases every craft,
	/// including clearing the InitPos flag set during BeginWait. It then starts the match clock and
	/// both race managers, and only then enters Playing.
	/// </summary>
	public virtual void OnMatchBeginCountDown()
	{
		Player[] allPlayerArray = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		for (int i = 0; i < allPlayerArray.Length; i++)
		{
			allPlayerArray[i].GetPlayerCraft().SetWaitForStart(false);
			allPlayerArray[i].GetPlayerCraft().SetInitPos(false);
		}
		if (this.mGameCountDown)
		{
			this.mGameCountDown.StartCountDown();
		}
		if (Singleton<RaceManager>.Instance() != null)
		{
			Singleton<RaceManager>.Instance().BeginRace();
		}
		if (Singleton<RaceHandlerManager>.Instance() != null)
		{
			Singleton<RaceHandlerManager>.Instance().BeginRace();
		}
		this.SetState(GCGoldMode.EState.Playing);
	}

	/// <summary>
	/// Sets every craft's init-position flag during the BeginWait phase; OnMatchBeginCountDown
	/// clears it again.
	/// </summary>
	private void InitPos()
	{
		Player[] allPlayerArray = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		for (int i = 0; i < allPlayerArray.Length; i++)
		{
			allPlayerArray[i].GetPlayerCraft().SetInitPos(true);
		}
	}

	private void HideMatchPage()
	{
	}

	public virtual void OnRaceWaitTimer(int userData)
	{
		GCGoldMode.ETimerType eType = (GCGoldMode.ETimerType)userData;
		if (eType == GCGoldMode.ETimerType.PreCreateEffect)
		{
			ObjectLoader.HidePreLoad();
			Singleton<GameCtrlManager>.Instance().EndLoadScene();
			UipBlack uipBlack = (UipBlack)Singleton<UiManager>.Instance().GetUiPage(typeof(UipBlack));
			if (uipBlack)
			{
				uipBlack.Show();
			}
			// BeginWait fires after 2.5 seconds and starts the visible countdown and start camera.
			this.mRaceWaitTimer.Begin(2.5f, (int)ETimerType.BeginWait);
			this.ShowToast();
			Singleton<LevelManager>.Instance().PlayCurLevelMusic();
			Singleton<SceneDirectorManager>.Instance().Start(ESCENE_EFFECT_CONTROL_TYPE.All);
			this.SetState(GCGoldMode.EState.WaitCountDown);
		}
		else if (eType == GCGoldMode.ETimerType.BeginWait)
		{
			if (this.mUipInGame)
			{
				this.mUipInGame.Show();
			}
			// Back navigation opens here and stays open until MatchFinish disables it.
			Singleton<GameCtrlManager>.Instance().SetCanBack(true);
			if (this.mUipGameCountDown)
			{
				this.mUipGameCountDown.BeginCountDown();
			}
			ParamTable paramTable = Singleton<AnimCameraManager>.Instance().GetParamTable(10001);
			paramTable.SetInt("TargetId", Singleton<PlayerManager>.Instance().GetHostPlayer().GetPlayerId());
			Singleton<AnimCameraManager>.Instance().CreateAnimCamera(EAnimCamera_Type.StartARoundCamera, paramTable);
			this.InitPos();
		}
		else if (eType == GCGoldMode.ETimerType.ResultWait)
		{
			// Reached synchronously from MatchResult, right after the state is set to Finish, so
			// Finish lasts only for that call.
			this.SetState(GCGoldMode.EState.FinishEnd);
		}
		else if (eType == GCGoldMode.ETimerType.MatchTimeOut)
		{
			this.MatchFinish();
		}
		else if (eType == GCGoldMode.ETimerType.DeleteEffect)
		{
			// Removes the billboard whose id is stored in mFinishEffectId.
			Singleton<ScreenBillboardManager>.Instance().DestroyBillboard(this.mFinishEffectId);
		}
		else if (eType == GCGoldMode.ETimerType.WaitForEndRace)
		{
			Singleton<PlayerManager>.Instance().ForeachPlayerDo(delegate(Player player)
			{
				player.GetPlayerCraft().SetFinishMatch(true);
				if (!player.IsHost())
				{
					player.StartFinish();
				}
				if (this.mMatchResult)
				{
					this.mMatchResult.BeginHide();
				}
				return true;
			});
			// ShowChest always returns true here, so the result screen appears through ShowResult
			// after 1.3 seconds, once the chest has popped.
			if (this.ShowChest())
			{
				this.mRaceWaitTimer.Begin(1.3f, (int)ETimerType.ShowResult);
			}
			else
			{
				this.MatchResult();
			}
			Singleton<SceneDirectorManager>.Instance().Stop(ESCENE_EFFECT_CONTROL_TYPE.All);
		}
		else if (eType == GCGoldMode.ETimerType.ShowResult)
		{
			this.MatchResult();
		}
	}

	private bool ShowChest()
	{
		ChestManager.Instance().PopChest();
		return true;
	}

	private void ShowToast()
	{
		// Without career data there is nothing to show, so the toast is skipped.
		CareerChildData mCCD = this.mGCData.mCCD;
		if (mCCD == null)
		{
			return;
		}
		Singleton<GoldModeManager>.Instance().ShowMatchToast(this.mGCData.mCCD);
	}

	/// <summary>
	/// Goes straight to MatchOver without scheduling WaitForEndRace. The result screen then depends
	/// on OnFinishCountDownProcess calling MatchResult.
	/// </summary>
	public virtual void OnFinishCountDown()
	{
		this.MatchOver();
	}

	public virtual void OnFinishCountDownProcess()
	{
		this.MatchResult();
	}

	/// <summary>
	/// Freezes the host before MatchFinish. If the host had already finished, the MatchOver guard
	/// inside MatchFinish logs an error instead of ending the race a second time.
	/// </summary>
	public virtual void CountEnd()
	{
		Player hostPlayer = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if (hostPlayer != null)
		{
			hostPlayer.GetPlayerCraft().SetFinishMatch(true);
		}
		this.MatchFinish();
	}

	public override void Main()
	{
	}
}
