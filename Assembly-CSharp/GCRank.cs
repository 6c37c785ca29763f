/*
 * Runs one ranked race as a timed sequence of stages. OnGameLoaded builds the level, host car, UI
 * and race managers, then starts mRaceWaitTimer. Each timer expiry comes back to OnRaceWaitTimer,
 * which runs the next stage and often schedules the one after it. The countdown page moves the
 * state to Playing, and the race handler reports laps and finishes through the INotifyRaceHander
 * methods. A host finish runs MatchOver and then, after timed waits, MatchResult, which pays out
 * money and moves to FinishEnd. mMatchState gates what OnUpdate advances and which end-of-race
 * calls do anything.
 */
using System;
using UnityEngine;
	
[Serializable]
public class GCRank : GameCtrl, INotifyMatchBeginCountDown, INotifyRaceHander, INotifyRaceWaitTimer
{
    /// <summary>
    /// Each value is passed as the int userData to RaceWaitTimer.Begin and comes back to
    /// OnRaceWaitTimer, which picks the stage by it. MatchResult calls the handler with ResultWait
    /// directly instead of through a timer.
    /// </summary>
    [Serializable]
    public enum ETimerType
    {
        PreCreateEffect,/*准备创建特效*/
        BeginWait,/*准备动画时间*/
        ResultWait,/*显示时间*/
        MatchTimeOut,/*比赛结果超时*/
        DeleteEffect,/*准备删除特效*/
        WaitForEndRace,/*用于等待比赛真正结束*/
        ShowResult,/*即将显示结算界面*/
    }

    private readonly float RESULT_WAIT_TO_CONTINUE = 3.0f;

    //timer
    private RaceWaitTimer mRaceWaitTimer;
    /// <summary>
    /// Registered in OnGameLoaded so that the countdown calls OnMatchBeginCountDown on this object.
    /// </summary>
    private UipGameCountDown mUipGameCountDown;
    private ResetCraftBehave mResetCraftBehave;
    private LapTips mLapTips;

    //cutscene
    private RaceWaitTimer mEffectTimer;
    private uint mFinishEffectId;

    //state
    [Serializable]
    public enum EState
    {
        None,/*未创建比赛*/
        PreCreateEffect,/*准备创建动画信息*/
        SkipLoading,/*Loading过渡*/
        WaitCountDown,/*等待倒计时*/
        Playing,/*游戏中*/
        MatchOver,/*玩家输*/
        Finish,/*玩家赢*/
        FinishEnd,/*游戏结束*/
    }
    /// <summary>
    /// EState declaration order matters, because OnUpdate compares it with &gt;= Playing.
    /// MatchOver, Finish and FinishEnd must stay after Playing to keep scene hinders updating once
    /// play has ended.
    /// </summary>
    private EState mMatchState = EState.None;

    //model
    private WindLineGenerator mWindLineGenerator;

    //level
    private RankGameData mGCData;

    //ui
    private UipInRace mUipInGame;
    private UipMatchResult mMatchResult;
    private UipRankResult mGameResult;

    public GCRank()
    {
        SetMode(EGameCtrlMode.Rank);
    }

    private void SetState(EState state)
    {
        mMatchState = state;
    }

    private EState GetState()
    {
        return mMatchState;
    }

    /// <summary>
    /// Acts only in FinishEnd, the state MatchResult reaches after the result screen is shown. Any
    /// touch then aborts the match through GameCtrlManager.
    /// </summary>
    private void FinishCheck()
    {
        if (GetState() != EState.FinishEnd)
        {
            return;
        }

        if (InputManager.Instance().IsAnyTouch())
        {
            GameCtrlManager.Instance().AbortMatch();
        }
    }

    /// <summary>
    /// Builds the race in a fixed order: timers and countdown hookup, then level and race, host
    /// craft, UI, cameras, race managers, and finally the first timer stage. The current
    /// GameCtrlData must hold a RankGameData under key "Rank", as OnRestartMatch stores it. Without
    /// it, the method logs an error and returns before anything is loaded.
    /// </summary>
    public override void OnGameLoaded()
    {
        mRaceWaitTimer = new RaceWaitTimer(this);
        mUipGameCountDown = (UipGameCountDown)UiManager.Instance().GetUiPage(typeof(UipGameCountDown));
        mUipGameCountDown.SetNotifyMatchBeginCountDown(this);
		mLapTips = new LapTips();
		mLapTips.PreCreated();

        mEffectTimer = new RaceWaitTimer(this);

        //Load Level
        GameCtrlManager.RankModeData skData = GameCtrlManager.Instance().GetDataRankMode();
        GameCtrlData data = GameCtrlManager.Instance().GetCurGameCtrlData();
        mGCData = (RankGameData)data.GetObject("Rank");
        LevelData levelData = skData.mLevelData;

        if (mGCData == null )
        {
            Debug.LogError("Missing GameData");
            return;
        }

        // A nonzero lap count from the game data wins over the mode's round count. For example,
        // mTotalLap 0 with mTotalRound 3 gives a three-lap race.
        int lapTotal = 0 != mGCData.mTotalLap ? mGCData.mTotalLap : (int)skData.mTotalRound;
        LevelManager.Instance().LoadSPLevel(levelData.GetLevelID(), true);

		SceneDirectorManager.Instance().CreateLevelDirector(mGCData.mCCD);
		SceneDirectorManager.Instance().OnScenceInit();

        RaceManager.Instance().ReadyNewRace(lapTotal);
        IndicatorManager.Instance().LoadIndicator(levelData.mSettingName);
		RandomSceneItemManager.Instance().LoadItems(levelData.GetLevelID(), false, true);


        //create player
		Player player = PlayerManager.Instance().CreateHostPlayer();
		
		if(player == null)
		{
			Debug.LogError("Can't create host player");
		}

        int nCarID = GarageManager.Instance().GetSelectedCarId();
        TraceHostPlayerPlayerCraft hostPlayerCraft = TraceHostPlayerPlayerCraft.CreateObj(GarageManager.Instance().GetSelectedCarId(), false);
        hostPlayerCraft.SetCraftSound(true);
        player.SetPlayerCraft(hostPlayerCraft);
		hostPlayerCraft.CreateShadow("Prefabs/CraftShadow");
        hostPlayerCraft.SetShowDrift(true);

        RealTimeCubeMapManager.Instance().CreateRenderTexObject(hostPlayerCraft, hostPlayerCraft.GetNative());

        CarPhy.CarParam pCarParam = CarDataManager.Instance().GetNowCarParam(nCarID);
        // Returning here also skips the UI, cameras, race managers, HUD settings and the first
        // timer. No stage then follows.
        if (null == pCarParam)
        {
            Debug.Log("Missing CarParam");
            return;
        }
        hostPlayerCraft.GetCarAi().SetCarParam(pCarParam);
        TraceHostPlayerController hostPlayerCtrl = hostPlayerCraft.GetController() as TraceHostPlayerController;
        if (null != hostPlayerCtrl)
        {
            hostPlayerCtrl.mBanlanceSpeedPercent = pCarParam.GetSpeedPercent();
        }
        
        
        StartPoint[] aStartpoint = LevelManager.Instance().GetCurrentLevel().GetStartpointList();


        //ui
        UipInRace uipInGame = UiManager.Instance().GetUiPage(typeof(UipInRace)) as UipInRace;
        // The displayed race length is laps times lap length. For example, 3 laps of a 1200-unit
        // lap gives 3600.
        if (uipInGame)
        {
            Race race = RaceManager.Instance().GetRace();
            Level level = LevelManager.Instance().GetCurrentLevel();
            if (null != race && null != level)
            {
                uipInGame.SetRaceLength(race.GetTotalLap() * level.GetRaceLapLength());
            }
            uipInGame.RegisterRacePlayer(player);
        }

        // Only the first start point is used, and it places the host craft.
        StartPoint startPoint = aStartpoint[0];
        if (null != startPoint)
        {
            Vector3 point = startPoint.GetPoint();
            startPoint.mPoint = point;
            hostPlayerCraft.SetPosition(startPoint.GetPoint());
            hostPlayerCraft.ResetDirection(startPoint.GetRotation());
            hostPlayerCraft.CalculateTrace(true, startPoint, lapTotal);
        }

        // The craft stays held until OnMatchBeginCountDown clears this flag when the countdown
        // ends.
        hostPlayerCraft.SetWaitForStart(true);
        CameraManager.Instance().BeginPlayerCamera(hostPlayerCraft.GetCarBodyNode());
        CameraManager.Instance().BeginSmallMapCamera(hostPlayerCraft.GetNative());

        //添加屏幕相机组件
        ScreenEffectManager.Instance().AddScreenCamera(Camera.main);

        mWindLineGenerator = new WindLineGenerator();
        mWindLineGenerator.BeginShow(hostPlayerCraft);

        PlayerManager.Instance().ReadyNewRace();
        PlayerRankManager.Instance().ReadyNewRace();
        // Passing this object makes the race handler report new laps, finishes and checkpoint
        // resets to the INotifyRaceHander methods below.
        RaceHandlerManager.Instance().ReadyNewRace((INotifyRaceHander)this);
        RaceHandlerManager.Instance().InitAllPlayerRace();


        GameCtrlManager.Instance().OnLapChange();
		GameCtrlManager.Instance().OnTotalLapChange();

        // First stage: after 1.0s, OnRaceWaitTimer receives PreCreateEffect.
        this.SetState(EState.PreCreateEffect);
        mRaceWaitTimer.Begin(1.0f, (int)ETimerType.PreCreateEffect);
        
        // All race HUD parts are enabled. Screen steering is enabled only when gravity control is
        // off, and ApplySetting pushes these flags out.
        mSetting.mCanPause = true;
        mSetting.mShowSpeed = true;
        mSetting.mShowRank = true;
        mSetting.mShowSmallMap = true;
        mSetting.mShowEnemyPos = true;
        mSetting.mShowMatchTime = true;
        mSetting.mShowLap = true;
        mSetting.mShowItemColumn = true;
        mSetting.mShowN2OPower = true;
        mSetting.mEnableReset = true;
        mSetting.mEnableScreenCtrl = !GravityManager.Instance().GetGravity();
        ApplySetting();

        CarEffectManager.Instance().InitEffects();

        // These cached pages are what MatchOver, MatchResult and OnAbortMatch show and hide. A
        // page that is not found leaves its field null, and those methods skip it.
        mUipInGame = UiManager.Instance().GetUiPage("UipInRace") as UipInRace;
        mMatchResult = (UipMatchResult)UiManager.Instance().GetUiPage(typeof(UipMatchResult));
        mGameResult = (UipRankResult)UiManager.Instance().GetUiPage(typeof(UipRankResult));
        PlayerRankManager.Instance().UpdateUIShow();

		RaceSampleManager.Instance().CalculateRaceSample();


        // Counts one match join under each of the ids 13 and 15.
        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 13, 1);
        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 15, 1);
    }

    /// <summary>
    /// Shared teardown for MatchOver and OnAbortMatch. It switches off screen control, the small
    /// map and rank tracking, clears car effects and wind lines, then ends the race in the handler
    /// before the race manager.
    /// </summary>
    public virtual void EndRace()
    {
        ScreenControlManager.Instance().SetActivity(false);
        SmallMapManager.Instance().SetActivity(false);
        PlayerRankManager.Instance().SetActivity(false);
        CarEffectManager.Instance().Clear();
        if (null != mWindLineGenerator)
        {
            mWindLineGenerator.EndShow();
        }

        RaceHandlerManager.Instance().EndRace();
        RaceManager.Instance().EndRace();
    }

    private void MatchOver()
    {
        // Acts only from Playing. A later call, for example both a host finish and a countdown
        // end, only logs an error and changes nothing.
        if (GetState() != EState.Playing)
        {
            Debug.LogError("Match mot playing!! Cur State: " + GetState());
            return;
        }

        if (mUipInGame && mUipInGame.IsVisible())
        {
            mUipInGame.Hide();
        }


		CarEffectManager.Instance().Clear();
        EndRace();

        // Leaving Playing stops missile and rank UI updates. MatchOver in particular stops
        // RaceManager and RaceHandlerManager updates in OnUpdate.
        SetState(EState.MatchOver);

        Player player = PlayerManager.Instance().GetHostPlayer();
        if (null != player)
        {
            player.GetPlayerCraft().SetCraftSound(false);
			// The match result page is shown with ShowSuccess whatever the host's placing.
			mMatchResult.ShowSuccess();
            mMatchResult.Show();
            
        }
    }

    private void MatchResult()
    {
        // Acts only from MatchOver, and ends in FinishEnd within the same call.
        if (GetState() != EState.MatchOver)
        {
            Debug.Log("EState mot MatchOver!! Cur State: " + GetState());
            return;
        }

        bool isFinish = false;
        int playerRank = 0;
        Player player = PlayerManager.Instance().GetHostPlayer();
        // The host counts as finished only after crossing the line and placing in the top three.
        // For example, rank 2 plays the Finish sound and adds victory achievements, while rank 4
        // plays NotFinish.
        if (null != player && player.GetRaceInfo().IsFinish())
        {
            playerRank = PlayerRankManager.Instance().GetHostPlayerRank();
            if (playerRank <= 0)
            {
                Debug.LogError("Can't get host player rank!");
            }

            if (playerRank <= 3)
            {
                isFinish = true;
            }
        }

        if (mUipInGame)
        {
            if (mUipInGame.IsVisible())
            {
                mUipInGame.Hide();
            }

            mUipInGame.ClearUi();
        }

        if (isFinish)
        {
            SoundManager.Instance().PlaySound(ESndGameSound.Finish);
        }
        else
        {
            SoundManager.Instance().PlaySound(ESndGameSound.NotFinish);
        }

        float completeTime = player.GetRaceInfo().GetTotalFinishTime();
        int getMoney = player.GetMoney();
        int vipMoney = 0;
        int baseScore = 0;

        baseScore = PlayerRankerManager.Instance().GetRaceTimeScore(completeTime);

		// The score is the player's base score plus the time score, or 0 when the time score is 0.
		// For example, a base of 500 and a time score of 1200 give 1700.
		PlayerRankerManager.Instance().SetCurScore((UInt32)(0 != baseScore ? player.GetBaseScore() + baseScore : 0));
		PlayerRankerManager.Instance().SetRecorder(player.GetRecorder());

        vipMoney = CalculateAdditionMoney(getMoney);

        getMoney += vipMoney;

        if (mGameResult)
        {
            mGameResult.ShowRankResult(PlayerRankerManager.Instance().GetBestScore(),
                                       PlayerRankerManager.Instance().GetCurScore(),
                                       (UInt32)getMoney,
                                       player.GetRaceInfo().GetTotalFinishTime(),
                                       (UInt32)(playerRank));
        }

        // The wallet receives the race money plus the bonus from CalculateAdditionMoney.
        WalletManager.Instance().MoneyAddition(getMoney);

        SetState(EState.Finish);

        // Running the ResultWait branch directly moves the state from Finish to FinishEnd at once,
        // so FinishCheck can then react to touches.
        OnRaceWaitTimer((int)ETimerType.ResultWait);

        //achievement
        if (isFinish)
        {
			AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 1);
	        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor, 13, 1);
	        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor, 15, 1);
        }


        // Coins picked are counted with the bonus included, whatever the placing.
        AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_CoinPick, (uint)getMoney);
    }

    /// <summary>
    /// The bonus is the privilege reward's excess over the base money, plus base money times the
    /// character's gold skill ratio, truncated to int. For example, base 100, reward 120 and ratio
    /// 0.125 give 20 + 12.5 = 32.5, so 32.
    /// </summary>
    private int CalculateAdditionMoney(int getMoney)
    {
        int additionMoney = (int)PrivilegeManager.Instance().CalculateRaceReward(EAdditionReward.AR_GoldCoin, getMoney) - getMoney;

        additionMoney = (int)(additionMoney + (float)getMoney * CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_GoldAdd));

        return additionMoney;
    }

    /// <summary>
    /// Ends play, then after 2.0s runs WaitForEndRace. Going back is disabled meanwhile.
    /// </summary>
    private void MatchFinish()
    {        
        this.MatchOver();

		mRaceWaitTimer.Begin(2.0f, (int)ETimerType.WaitForEndRace);
		GameCtrlManager.Instance().SetCanBack(false);
    }
   
    /// <summary>
    /// Releases scene-level resources. Players and the level are unloaded in OnAbortMatch, not
    /// here.
    /// </summary>
    public override void OnGameDestroy()
    {
		RealTimeCubeMapManager.Instance().OnBeforDestoryScene();
        ObjectLoader.UnLoad();
		RandomSceneItemManager.Instance().OnGameDestroy();

        RaceSampleManager.Instance().ClearSampleList();

        GravityManager.Instance().SaveGravity();

		EnvironmentEffectManager.Instance().OnBeforeDestory();

		SceneDirectorManager.Instance().Terminate();
    }

    /// <summary>
    /// Both timers advance first, so a stage change they trigger is seen by the state checks below
    /// in the same frame.
    /// </summary>
    public override void OnUpdate(float deltaTime)
    {
        if (null != mRaceWaitTimer)
        {
            mRaceWaitTimer.Update(deltaTime);
        }

        if (null != mEffectTimer)
        {
            mEffectTimer.Update(deltaTime);
        }

		AnimCameraManager.Instance().Update(deltaTime);

        if (null != PlayerManager.Instance())
        {
            PlayerManager.Instance().Update(deltaTime);
        }

        CameraManager.Instance().Update(deltaTime);

        // The race and race handler freeze once the state is MatchOver, but keep running in every
        // other state.
        if (GetState() != EState.MatchOver)
        {
            RaceManager.Instance().Update(deltaTime);
            RaceHandlerManager.Instance().Update(deltaTime);
        }


        if (null != mWindLineGenerator)
        {
            mWindLineGenerator.Update();
        }

		// Missiles and live rank UI run only while racing.
		if (GetState() == EState.Playing)
		{
			MissileManager.Instance().Update(deltaTime);
            PlayerRankManager.Instance().UpdateRankUI();
		}

        if (GetState() >= EState.Playing)
        {
            SceneHinderManager.Instance().Update(deltaTime);
        }
    }

    /// <summary>
    /// Cube maps, environment effects, the scene director and indicators update after the frame's
    /// normal updates.
    /// </summary>
    public override void OnLateUpdate(float deltaTime)
    {
        RealTimeCubeMapManager.Instance().LateUpdate(deltaTime);
		EnvironmentEffectManager.Instance().LateUpdate(deltaTime);
		SceneDirectorManager.Instance().LateUpdate(deltaTime);

		IndicatorManager.Instance().Update(deltaTime);
    }

    /// <summary>
    /// Restarts with the same level and the same RankGameData, stored under the key "Rank" that
    /// OnGameLoaded reads.
    /// </summary>
    public override void OnRestartMatch()
    {
        GameCtrlManager.RankModeData skData = GameCtrlManager.Instance().GetDataRankMode();
        GameCtrlData data = new GameCtrlData();
        data.SetObject("Rank", mGCData);

        if (!GameCtrlManager.Instance().BeginNewMatch(skData.mLevelData, data))
        {
            Debug.LogError("can not restart");
        }
    }

    /// <summary>
    /// Setting None first stops the state-gated updates in OnUpdate. UI is then hidden, the race
    /// ended, and only timers that are running are stopped. Cameras come before players, and
    /// players are deleted before the level is unloaded.
    /// </summary>
    public override void OnAbortMatch()
    {
        SetState(EState.None);
		MissileManager.Instance().Release();
        
        ObjectLoader.UnLoad();

		IndicatorManager.Instance().OnEndScene();
		SceneHinderManager.Instance().ClearUp();
		RandomSceneItemManager.Instance().OnGameDestroy();

        RaceSampleManager.Instance().ClearSampleList();

        GravityManager.Instance().SaveGravity();

        if (mUipInGame)
        {
            if (mUipInGame.IsVisible())
            {
                mUipInGame.Hide();
            }

            mUipInGame.ClearUi();
        }

        if (mGameResult)
        {
            if (mGameResult.IsVisible())
            {
                mGameResult.Hide();
            }
        }

        this.EndRace();

        //delete timer
        if (null != mRaceWaitTimer)
        {
            if (mRaceWaitTimer.IsBegin())
            {
                mRaceWaitTimer.End();
            }
        }

        if (mUipGameCountDown)
        {
            if (mUipGameCountDown.IsBegin())
            {
                mUipGameCountDown.EndCountDown();
            }
        }

        if (null != mEffectTimer)
        {
            if (mEffectTimer.IsBegin())
            {
                mEffectTimer.End();
            }
        }

		mLapTips.Deactivate();


        //delete effect
		AnimCameraManager.Instance().OnSceneDestroy();
		CameraManager.Instance().EndPlayerCamera();
        CameraManager.Instance().EndSmallMapCamera();
        SmallMapManager.Instance().SetActivity(false);


		PlayerManager.Instance().DeleteAllPlayer();
        LevelManager.Instance().UnLoadLevel();
    }

    //INotifyRaceHander

    public virtual void OnRaceNewLap(Player player)
    {
        // Only the host's laps update the lap display. Lap tips show the current and total lap
        // while the host is still racing.
        if (player == PlayerManager.Instance().GetHostPlayer())
        {
			GameCtrlManager.Instance().OnLapChange();

            if (!player.GetRaceInfo().IsFinish())
            {
                mLapTips.Activate(player.GetRaceInfo().GetCurLap(), RaceManager.Instance().GetRace().GetTotalLap());
            }
        }
    }

    /// <summary>
    /// Every finisher is added to the finish order and marked finished. The host's finish starts
    /// MatchFinish, and each finisher leaves the in-race UI.
    /// </summary>
    public virtual void OnRaceFinish(Player player)
    {
		PlayerRankManager.Instance().AddFinishPlayer(player);

        player.GetPlayerCraft().SetFinishMatch(true);

        if (player.IsHost())
        {
            MatchFinish();
        }

        if (mUipInGame)
        {
            mUipInGame.UnregisterRacePlayer(player);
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
        // Acts only for the host, and only when a reset behaviour object is set.
        if (player == PlayerManager.Instance().GetHostPlayer() && mResetCraftBehave != null)
        {
			mResetCraftBehave.Start(player);
        }
    }

    //INotifyMatchBeginCountDown
    public virtual void OnMatchBeginCountDown()
    {
        // When the countdown ends, every craft is released from its start hold and from the
        // initial-position flag InitPos set, the race begins, and the state becomes Playing.
        Player[] aPlayers = PlayerManager.Instance().GetAllPlayerArray();
        for (int i = 0; i < aPlayers.Length; ++i)
        {
            aPlayers[i].GetPlayerCraft().SetWaitForStart(false);
            aPlayers[i].GetPlayerCraft().SetInitPos(false);
        }

        if (null != RaceManager.Instance())
        {
            RaceManager.Instance().BeginRace();
        }

        if (null != RaceHandlerManager.Instance())
        {
            RaceHandlerManager.Instance().BeginRace();
        }

        this.SetState(EState.Playing);
    }

    /// <summary>
    /// Called in the BeginWait stage, so every craft carries the initial-position flag during the
    /// countdown.
    /// </summary>
    private void InitPos()
    {
        Player[] aPlayers = PlayerManager.Instance().GetAllPlayerArray();
        for (int i = 0; i < aPlayers.Length; ++i)
        {
            aPlayers[i].GetPlayerCraft().SetInitPos(true);
        }
    }

    //INotifyRaceWaitTimer
    public virtual void OnRaceWaitTimer(int userData)
    {
        // Stage dispatcher for both timers. The int is an ETimerType value passed to Begin.
        ETimerType type = (ETimerType)userData;

        if (ETimerType.PreCreateEffect == type)
        {
            // PreCreateEffect ends the loading screen, shows the black page, schedules BeginWait
            // after 2.5s, starts level music and scene effects, and moves the state to
            // WaitCountDown.
            ObjectLoader.HidePreLoad();
            GameCtrlManager.Instance().EndLoadScene();

            UipBlack uipBlack = (UipBlack)UiManager.Instance().GetUiPage(typeof(UipBlack));
            if (uipBlack)
            {
                uipBlack.Show();
            }

			mRaceWaitTimer.Begin(2.5f, (int)ETimerType.BeginWait);
            
            this.ShowToast();

			LevelManager.Instance().PlayCurLevelMusic();

			SceneDirectorManager.Instance().Start(ESCENE_EFFECT_CONTROL_TYPE.All);

            this.SetState(EState.WaitCountDown);
            
        }
        else if (ETimerType.BeginWait == type)
        {
            // BeginWait shows the race HUD, allows going back, starts the countdown and the start
            // camera around the host, and marks every craft with the initial-position flag.
            if (mUipInGame)
            {
                mUipInGame.Show();
            }

            GameCtrlManager.Instance().SetCanBack(true);

            if (mUipGameCountDown)
            {
                mUipGameCountDown.BeginCountDown();
            }

            ParamTable cameraParam = AnimCameraManager.Instance().GetParamTable(10001);
            cameraParam.SetInt("TargetId", PlayerManager.Instance().GetHostPlayer().GetPlayerId());
            AnimCameraManager.Instance().CreateAnimCamera(EAnimCamera_Type.StartARoundCamera, cameraParam);


            InitPos();
        }
        else if (type == ETimerType.ResultWait)
        {
            SetState(EState.FinishEnd);
        }
        else if (ETimerType.MatchTimeOut == type)
        {
            MatchFinish();
        }
        else if (ETimerType.DeleteEffect == type)
		{
			ScreenBillboardManager.Instance().DestroyBillboard(mFinishEffectId);
		}
        else if (type == ETimerType.WaitForEndRace)
        {
            // Every player is marked finished, and non-host players are made to finish. ShowChest
            // then decides whether the result waits a further 1.3s.
            PlayerManager.Instance().ForeachPlayerDo(FinishPlayer);

            if (ShowChest())
            {
                mRaceWaitTimer.Begin(1.3f, (int)ETimerType.ShowResult);
            }
            else
            {
                MatchResult();
            }


            // Scene effects stop whichever branch was taken above.
            SceneDirectorManager.Instance().Stop(ESCENE_EFFECT_CONTROL_TYPE.All);
        }
        else if (type == ETimerType.ShowResult)
        {
			MatchResult();
        }
    }

    /// <summary>
    /// Pops a chest and returns true, which makes WaitForEndRace delay the result by 1.3s.
    /// </summary>
    private bool ShowChest()
    {
        ChestManager.Instance().PopChest();

        return true;
    }

    private void ShowToast()
    {
        // Shows a toast with message id 1059.
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1059));
    }

    /// <summary>
    /// Ends play through MatchOver, but unlike MatchFinish it schedules no WaitForEndRace stage.
    /// </summary>
    public virtual void OnFinishCountDown()
    {
        MatchOver();
    }

    /// <summary>
    /// Shows the result directly. MatchResult acts only if the state is already MatchOver.
    /// </summary>
    public virtual void OnFinishCountDownProcess()
    {
		MatchResult();


    }

    public override void Main()
    {
    }

    /// <summary>
    /// Callback for ForeachPlayerDo, returning true for each player. The host is only marked
    /// finished, while other players also start their finish. The match result page begins hiding
    /// each time.
    /// </summary>
    internal bool FinishPlayer(Player player)
    {
        player.GetPlayerCraft().SetFinishMatch(true);

        if (!player.IsHost())
        {
            player.StartFinish();
        }

        if (mMatchResult)
        {
            mMatchResult.BeginHide();
        }

        return true;
    }
}
