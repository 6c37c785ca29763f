/*
 * Runs one survival-mode race for the host player. OnGameLoaded reads the SurvivalGameData stored
 * under "Survival", loads the level and creates the host craft at the first start point. It then
 * starts a chain of RaceWaitTimer steps that moves mMatchState from None through PreCreateEffect
 * and WaitCountDown, and the start countdown's callback sets Playing. Reaching the line or a
 * countdown callback goes through MatchFinish and MatchOver into the MatchOver state, then
 * WaitForEndRace and an optional chest delay lead to MatchResult. MatchResult scores the time
 * against the level's limits, pays coins and ends in Finish and then FinishEnd. OnUpdate drives
 * both timers each frame, and OnAbortMatch tears the scene down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Acts as race handler, wait-timer target, countdown listener and start-countdown listener at
/// once, so every timer and UI callback of the match lands in this one object and is sorted by
/// mMatchState.
/// </summary>
[System.Serializable]
public class GCSurvival : GameCtrl, INotifyRaceHander, INotifyRaceWaitTimer, ICountDown, INotifyMatchBeginCountDown
{
	//结果等待时间
	private readonly float RESULT_WAIT_TO_CONTINUE = 3.0f;


    //竞速倒计时
    private RaceWaitTimer mRaceWaitTimer;

	//游戏初始化倒计时
    UipGameCountDown  mUipGameCountDown;

	//车辆重置计时器
    ResetCraftBehave mResetCraftBehave;

	//Lap提示信息
    LapTips mLapTips;
	//通用计时器
    RaceWaitTimer mEffectTimer;

	/// <summary>
	/// Billboard id that the DeleteEffect timer step destroys.
	/// </summary>
	uint mFinishEffectId;

	//风向线
	private WindLineGenerator mWindLineGenerator;

	//传入的生存模式数据
	private SurvivalGameData mGCData;

	/// <summary>
	/// UI pages fetched near the end of OnGameLoaded; they stay null if that method returned early.
	/// </summary>
	private UipInRace mUipInGame;
	private UipRaceResult mGameResult;
	private UipMatchResult mMatchResult;
	/// <summary>
	/// The survival page: it gets the total time from mGCData, and its countdown is stopped at
	/// load, started in OnMatchBeginCountDown and stopped again in MatchResult.
	/// </summary>
	private UipSurvival mGameCountDown;

	/// <summary>
	/// Step ids passed as userData to RaceWaitTimer.Begin; OnRaceWaitTimer compares the int back
	/// against these values.
	/// </summary>
	[System.Serializable]
	public enum ETimerType
	{
		PreCreateEffect = 0,
		BeginWait,
		ResultWait,
		MatchTimeOut,
		DeleteEffect,
		WaitForEndRace,
		ShowResult,
	}

	/// <summary>
	/// Order matters: OnUpdate runs the obstacle manager for Playing and every later value, so a
	/// state added after Playing counts as in-game.
	/// </summary>
	[System.Serializable]
    public enum EState
    {
        None = 0,           // 初始化
        PreCreateEffect,   // 加载第二波资源并删除loading界面
		SkipLoading,		  // 当按下跳过loading按钮时
		WaitCountDown,	   // 等待倒数计时
		Playing,			//正在游戏
        MatchOver,          // 比赛结束，进入动画环节
        Finish,         // 已经到达终点（比赛还未完全结束）
        FinishEnd,      // 停止接受任何外部操作
    };
    private EState mMatchState = EState.None;

    /// <summary>
    /// Marks the controller as survival mode at construction, before any callback runs.
    /// </summary>
    public GCSurvival()
    {
        SetMode(EGameCtrlMode.Survival);
    }

#region 内部基本操作

    void SetState(EState state) { mMatchState = state; }
    EState GetState() { return mMatchState; }
	/// <summary>
	/// Only in FinishEnd, the last state, reached after results are shown, does any touch abort the
	/// match through GameCtrlManager.
	/// </summary>
	void FinishCheck()
	{
		if (GetState() != EState.FinishEnd) return;
		if (InputManager.Instance().IsAnyTouch())
			GameCtrlManager.Instance().AbortMatch();
	}
	#endregion

#region 回调函数
    //初始化完成（但资源未加载）
    public override void OnGameLoaded()
    {
        //读取计时器
        mRaceWaitTimer = new RaceWaitTimer(this);

        //读取游戏初始化倒计时UI
        mUipGameCountDown = (UipGameCountDown)UiManager.Instance().GetUiPage(typeof(UipGameCountDown));

        //注册游戏初始化倒计时回调
        mUipGameCountDown.SetNotifyMatchBeginCountDown(this);

        //读取计数
        mLapTips = new LapTips();
        // Lap tips are prepared here and shown per lap by OnRaceNewLap.
        mLapTips.PreCreated();

        // Second timer bound to this object; OnUpdate advances it and OnAbortMatch ends it if it
        // is running.
        mEffectTimer = new RaceWaitTimer(this);

		 GameCtrlManager.SurvivalModeData dataSurvivalMode = GameCtrlManager.Instance().GetDataSurvivalMode();

		//获取传入的数据
		GameCtrlData curData = GameCtrlManager.Instance().GetCurGameCtrlData();
		// Reads the same "Survival" key that OnRestartMatch writes, so a restart reuses this data.
		mGCData = curData.GetObject("Survival") as SurvivalGameData;

		LevelData ld = dataSurvivalMode.mLevelData; //关卡数据

		// Returning here, or at the later checks, leaves the state at None and starts none of the
		// timer steps that follow.
		if(mGCData == null)
		{
			 Debug.LogError("Missing GameData");
			return;
		}


		//读取计时器
		mGameCountDown = (UipSurvival)UiManager.Instance().GetUiPage(typeof(UipSurvival));

		if(!mGameCountDown)
		{
			Debug.LogError("Missing Survival Page");
			return ;
		}

		//设置mGame
		mGameCountDown.Register(this);

		// Total allowed time of the survival run comes from the passed data.
		mGameCountDown.SetTotalTime(mGCData.mTotalTime);

		// Held stopped until OnMatchBeginCountDown starts it.
		mGameCountDown.StopCountDown();

		int totalRound = 0;

		// A nonzero lap count in the data overrides the mode default; e.g. mTotalLap 0 with
		// mTotalRound 3 gives 3 laps.
		if(mGCData.mTotalLap != 0)
			totalRound = mGCData.mTotalLap;
		else
			totalRound = dataSurvivalMode.mTotalRound;

        ////创建场景
        LevelManager.Instance().LoadSPLevel(ld.GetLevelID(),mGCData.mCCD.mIsForward);

		//创建场景控制
		SceneDirectorManager.Instance().CreateLevelDirector(mGCData.mCCD);
        SceneDirectorManager.Instance().OnScenceInit();

        // The race is readied with the same lap count that CalculateTrace gets below.
        RaceManager.Instance().ReadyNewRace(totalRound);

        IndicatorManager.Instance().LoadIndicator(ld.mSettingName);
		//读取场景中物品
        RandomSceneItemManager.Instance().LoadItems(ld.GetLevelID(), false, mGCData.mCCD.mIsForward);

        Player player = PlayerManager.Instance().CreateHostPlayer();
        if (player == null) Debug.LogError("Can't create host player");

        //创建Craft
		int carModelId = GarageManager.Instance().GetSelectedCarId();
		// The test car replaces the garage selection only when its id is nonzero and the match is
		// story mode.
		int testCarId = TestDriveManager.Instance().GetTestCarId(mGCData.mCCD);	//测试车
	

		if(testCarId!=0 && mGCData.mIsStoryMode)//如果是故事模式，测试车有效
			carModelId = testCarId;

		TraceHostPlayerPlayerCraft hostPlayerCraft = TraceHostPlayerPlayerCraft.CreateObj(carModelId, false);
		hostPlayerCraft.SetCraftSound(true);

		player.SetPlayerCraft(hostPlayerCraft);
        hostPlayerCraft.CreateShadow("Prefabs/CraftShadow");
		hostPlayerCraft.SetShowDrift(true);
        RealTimeCubeMapManager.Instance().CreateRenderTexObject(hostPlayerCraft, hostPlayerCraft.GetNative());

        CarPhy.CarParam carParam = CarDataManager.Instance().GetNowCarParam(carModelId);
        // The craft already exists here; returning skips positioning, cameras, settings and every
        // timer step.
        if (carParam == null)
        {
            Debug.Log("Missing CarParam");
            return;
        }
        hostPlayerCraft.GetCarAi().SetCarParam(carParam);
        TraceHostPlayerController conti = hostPlayerCraft.GetController() as TraceHostPlayerController;
	// The balance speed percent is copied only when the controller really is a
	// TraceHostPlayerController.
	if (conti != null)
	{
	    conti.mBanlanceSpeedPercent = carParam.GetSpeedPercent();
	}

        //获得当前level下的所有出生点
        StartPoint[] spList = LevelManager.Instance().GetCurrentLevel().GetStartpointList();
        // Only the first start point is used; an empty list stops loading here.
        if (spList.Length <= 0)
        {
            Debug.LogError("sp List overflow!");
            return;
        }
        //注册主车到UipInRace
        UipInRace uipInRace = UiManager.Instance().GetUiPage(typeof(UipInRace)) as UipInRace;
        if (uipInRace)
        {   //传递本局竞速的总长度给ui，用于小地图显示。在SetCurrentLevel里传入Level的总长度，再在LevelManager.UnLoadLevel里清空Level的总长度，作用是竞速过程中更新Level的总长度
            Race race = RaceManager.Instance().GetRace();
            Level level = LevelManager.Instance().GetCurrentLevel();
            if (race != null && level != null)
            {
                // Minimap length is laps times one-lap length, e.g. 3 laps of 1500 gives 4500.
                uipInRace.SetRaceLength(race.GetTotalLap() * level.GetRaceLapLength());
            }
            //传递玩家给ui,
            uipInRace.RegisterRacePlayer(player);

        }
        //根据出生点，设置车辆的位置。方向，比赛的类型，和出生点的ID
        StartPoint startPoint = spList[0];
        if (startPoint != null)
        {
            hostPlayerCraft.SetPosition(startPoint.GetPoint());
            hostPlayerCraft.ResetDirection(startPoint.GetRotation());
            // The trace is built from this start point with the lap count chosen above.
            hostPlayerCraft.CalculateTrace(true, startPoint , totalRound);
        }

		// Holds the craft at the start until OnMatchBeginCountDown clears the flag.
		hostPlayerCraft.SetWaitForStart(true);


        CameraManager.Instance().BeginPlayerCamera(hostPlayerCraft.GetCarBodyNode());
        CameraManager.Instance().BeginSmallMapCamera(hostPlayerCraft.GetNative());

        //屏幕粒子
        ScreenEffectManager.Instance().AddScreenCamera(UnityEngine.Camera.main);

        //风向线
        mWindLineGenerator = new WindLineGenerator();
        mWindLineGenerator.BeginShow(hostPlayerCraft);

        // Per-race managers are readied after the host exists; RaceHandlerManager receives this
        // object as its handler.
        PlayerManager.Instance().ReadyNewRace();
        PlayerRankManager.Instance().ReadyNewRace();
        RaceHandlerManager.Instance().ReadyNewRace(this);
        RaceHandlerManager.Instance().InitAllPlayerRace();

        //开始竞速
        GameCtrlManager.Instance().OnLapChange();
        // Pushes the initial lap and total lap values before the race starts.
        GameCtrlManager.Instance().OnTotalLapChange();

        //设置竞速等待器
       //开始倒计时
        SetState(EState.PreCreateEffect);

        // After one second PreCreateEffect hides the loading screen and moves to WaitCountDown.
        mRaceWaitTimer.Begin(1f, (int)ETimerType.PreCreateEffect);
		
        // mSetting is inherited; these flags take effect only through ApplySetting below.
        mSetting.mCanPause = true;
        mSetting.mShowSpeed = true;
        mSetting.mShowRank = true;
        mSetting.mShowSmallMap = true;
        mSetting.mShowEnemyPos = true;
        mSetting.mShowMatchTime = false;
        mSetting.mShowLap = true;
        mSetting.mShowItemColumn = true;
        mSetting.mShowN2OPower = true;
        mSetting.mEnableReset = true;

        // Screen steering is enabled exactly when gravity steering is off.
        mSetting.mEnableScreenCtrl = !GravityManager.Instance().GetGravity();

        ApplySetting();

        CarEffectManager.Instance().InitEffects();

        // Looked up last, so an early return above leaves these null; later uses check them with
        // Unity's bool conversion except mMatchResult.Show in MatchOver.
        mGameResult = (UipRaceResult)UiManager.Instance().GetUiPage(typeof(UipRaceResult));
        mUipInGame = UiManager.Instance().GetUiPage("UipInRace") as UipInRace;
        mMatchResult = (UipMatchResult)UiManager.Instance().GetUiPage(typeof(UipMatchResult));


        PlayerRankManager.Instance().UpdateUIShow();
        RaceSampleManager.Instance().CalculateRaceSample();

        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 
        10, 1);
        TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 
        15, 1);
    }


	/// <summary>
	/// Empty; per-frame work is in OnUpdate and OnLateUpdate.
	/// </summary>
	public override void Main() {
	}

    /// <summary>
    /// Switches off screen control, minimap and rank display, clears car effects and ends the race
    /// in the handler manager before the race manager; called by MatchOver and OnAbortMatch.
    /// </summary>
    public virtual void EndRace()
    {
        ScreenControlManager.Instance().SetActivity(false);
        SmallMapManager.Instance().SetActivity(false);
        PlayerRankManager.Instance().SetActivity(false);
        CarEffectManager.Instance().Clear();

       //结束风向线
       if (mWindLineGenerator != null)
          mWindLineGenerator.EndShow();

        RaceHandlerManager.Instance().EndRace();
        RaceManager.Instance().EndRace();
    }

	/// <summary>
	/// Runs only in Playing; any other state is logged and ignored, so a second call after the
	/// state has moved on does nothing. Marks every craft finished, starts the finish of non-host
	/// players, hides the in-race page and shows success or failure.
	/// </summary>
	private void MatchOver()
	{
		if (GetState() != EState.Playing)
		{
			Debug.LogError("Match mot playing!! Cur State: " + GetState());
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
        if (mUipInGame && mUipInGame.IsVisible())
            mUipInGame.Hide();

        {
            Player hostPlayer = PlayerManager.Instance().GetHostPlayer();
            if (hostPlayer != null)
            {
                hostPlayer.GetPlayerCraft().SetCraftSound(false);
                // bFinish is the host's own finish flag, so an end without crossing the line shows
                // the failed banner.
                bool bFinish = hostPlayer.GetRaceInfo().IsFinish();

                mMatchResult.Show();

                if (bFinish)
                    mMatchResult.ShowSuccess();
                else
                    mMatchResult.ShowFailed();

            }
            
        }
        CarEffectManager.Instance().Clear();
        EndRace();
        // Set only after EndRace; from here OnUpdate stops updating the race and handler managers.
        SetState(EState.MatchOver);
	}

    /// <summary>
    /// Requires MatchOver, so it must follow MatchOver. Computes the star rank from the finish
    /// time, saves and shows it, pays coins, bonus and any reward into the wallet, then sets Finish
    /// and at once FinishEnd.
    /// </summary>
    private void MatchResult()
    {
		if (GetState() != EState.MatchOver)
		{
			Debug.LogError("EState mot MatchOver!! Cur State: " + GetState());
			return;
		}

        if (mGameCountDown)
            mGameCountDown.StopCountDown();
        if (mUipInGame)
        {
            if (mUipInGame.IsVisible())
                mUipInGame.Hide();
            mUipInGame.ClearUi();
        }


        Player hostPlayer = PlayerManager.Instance().GetHostPlayer();
        if (hostPlayer != null)
        {
            // bFinish starts false. The star loops below set bFinish to true when a time limit
            // is met.
            bool bFinish = false;

            // 7 means no time limit was met; it becomes 4 below.
            int star = 7;
			// Coins picked up during the race.
			int getMoney = hostPlayer.GetMoney();
            int rewardMoney = 0;
            int i = 0;
            int  medal = 0;

            // The bonus is added to the collected coins here.
            getMoney += CalculateAdditionMoney(getMoney);

            //故事模式才计算排名
			if(mGCData.mIsStoryMode)
			{
				// Star is one plus the index of the first limit the finish time meets; e.g. limits
				// {60, 90, 120} and time 80 give star 2, while time 130 meets none.
				for(i=0; i<mGCData.mCCD.mTime.Length; i++)
				{
					if(hostPlayer.GetRaceInfo().GetTotalFinishTime()<=mGCData.mCCD.mTime[i])
					{
						star = i+1;
						bFinish = true;
						break;
					}
				}

				// No limit met: star 7, then 4 with the finish time replaced by 5999.99, so a
				// failed run is stored with that time.
				if(!bFinish)
					star = 7;
				if(7 == star)
				{
					star = 4;
					hostPlayer.GetRaceInfo().SetTotalFinishTime(5999.99f);
				}

				// Saved medal count is 3-star+1 for stars 1 to 3 and 0 otherwise; star 2 saves 2.
				CareerManager.Instance()
							.SaveCareer(mGCData.mCCD, hostPlayer.GetRaceInfo().GetTotalFinishTime(), star<=3?(3-star+1):0);

                //如果通关了,
                if (bFinish)
                    rewardMoney += mGCData.mCCD.mReward[star - 1];

                // The bonus is computed on the reward alone, separate from the bonus on collected
                // coins above.
                rewardMoney += CalculateAdditionMoney(rewardMoney);
                //如果存在结果界面
                if (mGameResult)
                {
                    // Medals show only on success; star 1 shows 3.
                    if (star <= 3) medal = bFinish ? (3 - star + 1) : 0;
                    mGameResult.ShowResult(bFinish,
                                           false,                //是否是记录
                                           hostPlayer.GetRaceInfo().GetTotalFinishTime(), //成绩
                                           1,                                        //排名
                                           medal,                             //奖牌数
                                           rewardMoney,
                                           getMoney,
                                           CareerManager.Instance().GetBestTime(mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId));
                }

                if (bFinish)
                    CareerManager.Instance().UnlockNextMap(mGCData.mCCD);
			}
			else
			{
				// Quick match uses the same star search but pays no time reward: rewardMoney stays
				// 0 in this branch.
				for(i=0; i<mGCData.mCCD.mTime.Length; i++)
				{
					if(hostPlayer.GetRaceInfo().GetTotalFinishTime()<=mGCData.mCCD.mTime[i])
					{
                        bFinish = true;
						star = (i+1);
						break;
					}
				}

				if(!bFinish)
					star = 7;

				// Unlike the story branch, the score is saved here before a failed time is
				// replaced with 5999.99.
				QuickMatchManager.Instance()
					.SaveCareer(mGCData.mCCD, hostPlayer.GetRaceInfo().GetTotalFinishTime(), star<=3? (3-star+1):0);

				if(7 == star)
				{
					star = 4;
					hostPlayer.GetRaceInfo().SetTotalFinishTime(5999.99f);
				}

                //如果存在结果界面
                if (mGameResult)
                {
                    if (star <= 3) medal = bFinish ? (3- star + 1) : 0;                              //奖牌数
                    mGameResult.ShowQuickResult(bFinish,
                                                false,                //是否是记录
                                                hostPlayer.GetRaceInfo().GetTotalFinishTime(),     //成绩
                                                1,                                        //排名
                                                medal,
                                                rewardMoney,
                                                getMoney,
                                                QuickMatchManager.Instance().GetBestTime(mGCData.mCCD.mCareerLevel,mGCData.mCCD.mChildId));
				}

                if (bFinish)
                    QuickMatchManager.Instance().UnlockNextMap(mGCData.mCCD);
			}

            if (bFinish)
                SoundManager.Instance().PlaySound(ESndGameSound.Finish);
            else
                SoundManager.Instance().PlaySound(ESndGameSound.NotFinish);

            // Total paid is coins plus their bonus plus reward and its bonus; e.g. 100 coins with
            // 30 bonus and a 200 reward with 60 bonus pay 390.
            getMoney += rewardMoney;

            WalletManager.Instance().MoneyAddition(getMoney);
            if (mGameCountDown)
            {
                mGameCountDown.StopCountDown();
                mGameCountDown.Hide();
            }
            // Finish is set first, then ResultWait moves straight to FinishEnd, where FinishCheck
            // lets a touch abort the match.
            SetState(EState.Finish);
            // This runs the ResultWait step at once instead of through a timer.
            OnRaceWaitTimer((int)ETimerType.ResultWait);

            if (bFinish)
            {
                // Victory counters rise only on success, while the coin counters below always get
                // the paid total.
                AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 1);
                TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor,10, 1);
                TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor,15, 1);
            }

            AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_CoinPick, (uint)getMoney);
            TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Get, 1, (uint)getMoney);
        }
    }

    /// <summary>
    /// Returns only the extra coins: the privilege-adjusted reward minus the base, plus the base
    /// times the character's gold skill ratio, truncated to int. E.g. base 100, adjusted 120, ratio
    /// 0.1 gives 20 + 10 = 30.
    /// </summary>
    private int CalculateAdditionMoney(int getMoney)
    {
        int additionMoney = PrivilegeManager.Instance().CalculateRaceReward(EAdditionReward.AR_GoldCoin,getMoney) - getMoney;
        additionMoney = (int)(additionMoney + getMoney * CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_GoldAdd) );
        return additionMoney;
    }

    //比赛完成（到达终点）
    private void MatchFinish()
    {
        // Shared end path for the host reaching the line, the MatchTimeOut step and CountEnd.
        MatchOver();
        // The end-of-race step, WaitForEndRace, runs two seconds after the match-over screen
        // appears.
        mRaceWaitTimer.Begin(2.0f, (int)ETimerType.WaitForEndRace);
        // Back key stays blocked from here; BeginWait is the only step in this class that enables
        // it.
        GameCtrlManager.Instance().SetCanBack(false);//屏蔽返回键
    }

    //退出游戏
    public override void OnGameDestroy()
    {
      //删除实时反射贴图
      RealTimeCubeMapManager.Instance().OnBeforDestoryScene();
     //删除场景管理器
     ObjectLoader.UnLoad();

	 //释放随机物品
	 RandomSceneItemManager.Instance().OnGameDestroy();


        // Several of these cleanups, such as ObjectLoader, random items, samples and gravity
        // saving, also run in OnAbortMatch.
        RaceSampleManager.Instance().ClearSampleList();

        GravityManager.Instance().SaveGravity();
        EnvironmentEffectManager.Instance().OnBeforeDestory();
   SceneDirectorManager.Instance().Terminate();

    }

    /// <summary>
    /// Both wait timers advance first, so a step firing this frame can change the state before the
    /// checks below.
    /// </summary>
    public override void OnUpdate(float deltaTime)
    {
		if(mRaceWaitTimer != null)
		{
			mRaceWaitTimer.Update(deltaTime);
		}

        if (mEffectTimer != null)
        {
            mEffectTimer.Update(deltaTime);
        }
       
        AnimCameraManager.Instance().Update(deltaTime);

        if (PlayerManager.Instance() != null)
            PlayerManager.Instance().Update(deltaTime);
        CameraManager.Instance().Update(deltaTime);
        // The race and handler managers are frozen only while the match-over screen shows; they
        // run again in Finish and FinishEnd.
        if (GetState() != EState.MatchOver)
        {
            RaceManager.Instance().Update(deltaTime);
            RaceHandlerManager.Instance().Update(deltaTime);
        }

       
        if (mWindLineGenerator != null)
             mWindLineGenerator.Update();

        //导弹逻辑帧
        if (GetState() == EState.Playing)
            MissileManager.Instance().Update(deltaTime);

        //障碍物定时器
        if(GetState() >= EState.Playing)
            SceneHinderManager.Instance().Update(deltaTime);

        
	 }

	/// <summary>
	/// Reflection, environment, scene director and indicators are updated after the frame's main
	/// update.
	/// </summary>
	public override void OnLateUpdate(float deltaTime)
	{
//实时反射贴图
		RealTimeCubeMapManager.Instance().LateUpdate(deltaTime);
		EnvironmentEffectManager.Instance().LateUpdate(deltaTime);
		
		SceneDirectorManager.Instance().LateUpdate(deltaTime);
        IndicatorManager.Instance().Update(deltaTime);
	}


    /// <summary>
    /// Restarts with the same level and the same SurvivalGameData, repackaged under the "Survival"
    /// key that OnGameLoaded reads.
    /// </summary>
    public override void OnRestartMatch()
    {
        GameCtrlManager.SurvivalModeData dataSurvivalMode = GameCtrlManager.Instance().GetDataSurvivalMode();
        GameCtrlData curData = new GameCtrlData();
        curData.SetObject("Survival", mGCData);

		if(!GameCtrlManager.Instance().BeginNewMatch(dataSurvivalMode.mLevelData, curData))
			Debug.LogError("can not restart");
    }
    public override void OnAbortMatch()
    {
        // State goes to None first, so MatchOver and MatchResult refuse to run if called during or
        // after teardown.
        SetState(EState.None);

        //释放导弹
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
                mUipInGame.Hide();
            mUipInGame.ClearUi();
        }
        // EndRace runs before players are deleted and the level unloaded.
        EndRace();
        if (mGameResult && mGameResult.IsVisible())
            mGameResult.Hide();
        // Timers and the start countdown are ended only if running.
        if (mRaceWaitTimer != null && mRaceWaitTimer.IsBegin())
            mRaceWaitTimer.End();
        if (mUipGameCountDown && mUipGameCountDown.IsBegin())
            mUipGameCountDown.EndCountDown();
        if (mEffectTimer != null && mEffectTimer.IsBegin())
            mEffectTimer.End();
        mLapTips.Deactivate();
        AnimCameraManager.Instance().OnSceneDestroy();
        CameraManager.Instance().EndPlayerCamera();
        CameraManager.Instance().EndSmallMapCamera();
        SmallMapManager.Instance().SetActivity(false);
        PlayerManager.Instance().DeleteAllPlayer();
        LevelManager.Instance().UnLoadLevel();
    }


    /// <summary>
    /// Only the host's laps update GameCtrlManager and the lap tips; tips are skipped once the host
    /// has finished.
    /// </summary>
    public virtual void OnRaceNewLap(Player player)//当WP判断车走过所该走的路程时的回调
    {
		if(player == PlayerManager.Instance().GetHostPlayer())
		{
            GameCtrlManager.Instance().OnLapChange();

            if (!player.GetRaceInfo().IsFinish())
            {
                mLapTips.Activate(player.GetRaceInfo().GetCurLap(), RaceManager.Instance().GetRace().GetTotalLap());
            }
		}
    }

    /// <summary>
    /// Every finisher is ranked and removed from the in-race UI, but only the host finishing ends
    /// the match.
    /// </summary>
    public virtual void OnRaceFinish(Player player)//回调：每个玩家到达终点时的呈现
    {
        PlayerRankManager.Instance().AddFinishPlayer(player);
        player.GetPlayerCraft().SetFinishMatch(true);

        if (player.IsHost())
        {
            MatchFinish();
        }
        if (mUipInGame)
            mUipInGame.UnregisterRacePlayer(player);
    }

	public virtual void OnRaceShowReverseTip(Player player)//回调：玩家逆行时显示逆行提示。目前未用。
	{
	}

	public virtual void OnRaceHideReverseTip(Player player)//方法同上。目前未用
	{
	}

	/// <summary>
	/// Starts the reset behaviour only for the host and only when mResetCraftBehave is set.
	/// </summary>
	public virtual void OnRaceResetCheckpoint(Player player)//回调：重置车开始
	{
		if (player == PlayerManager.Instance().GetHostPlayer()
			&& mResetCraftBehave != null)
		{   
           
  			mResetCraftBehave.Start(player);
		}
	}

    /// <summary>
    /// Puts every craft into its initial-position mode during the start countdown;
    /// OnMatchBeginCountDown turns it off again.
    /// </summary>
    void InitPos()
    {
        Player[] playerArray = PlayerManager.Instance().GetAllPlayerArray();
        for (int i = 0; i < playerArray.Length; ++i)
        {
            playerArray[i].GetPlayerCraft().SetInitPos(true);
        }
    }

    /// <summary>
    /// Start signal: releases every craft, starts the survival countdown, begins the race and
    /// obstacle timing, then sets Playing, which MatchOver requires.
    /// </summary>
    public virtual void OnMatchBeginCountDown()//倒计时回调：比赛开始
    {
        Player[] playerArray = PlayerManager.Instance().GetAllPlayerArray();
        for (int i = 0; i < playerArray.Length; ++i)
        {
            playerArray[i].GetPlayerCraft().SetWaitForStart(false);
            playerArray[i].GetPlayerCraft().SetInitPos(false);
        }

        if (mGameCountDown)
            mGameCountDown.StartCountDown();

        if (RaceManager.Instance() != null)
            RaceManager.Instance().BeginRace();

        if (RaceHandlerManager.Instance() != null)
            RaceHandlerManager.Instance().BeginRace();

		SceneHinderManager.Instance().Start();

        SetState(EState.Playing);
    }


    /// <summary>
    /// Dispatches timer steps: PreCreateEffect, 1s after load, starts BeginWait 2.5s later;
    /// WaitForEndRace, 2s after MatchFinish, leads to ShowResult 1.3s later if a chest pops, else
    /// to MatchResult at once; MatchResult calls ResultWait directly.
    /// </summary>
    public virtual void OnRaceWaitTimer(int userData)
	{
		int nType = userData;
		if (nType == (int)ETimerType.PreCreateEffect)
		{
            ObjectLoader.HidePreLoad();
            GameCtrlManager.Instance().EndLoadScene();
            UipBlack loading = (UipBlack)UiManager.Instance().GetUiPage(typeof(UipBlack));
            // The black page is shown as the preload screen is hidden.
            if (loading) loading.Show();

			//等待：比赛开始倒计时
			mRaceWaitTimer.Begin(2.5f, (int)ETimerType.BeginWait);

			//Toast显示
			ShowToast();

            //播放关卡的音乐
            LevelManager.Instance().PlayCurLevelMusic();

			// 开启关卡特效
			SceneDirectorManager.Instance().Start(ESCENE_EFFECT_CONTROL_TYPE.All);

            SetState(EState.WaitCountDown);
		}
		else if (nType == (int)ETimerType.BeginWait)
		{
			
            // Shows the in-race UI, enables the back key and starts the start countdown registered
            // in OnGameLoaded, which reports back through OnMatchBeginCountDown.
            if (mUipInGame) mUipInGame.Show();

			GameCtrlManager.Instance().SetCanBack(true);//启用返回键
            //开始竞速游戏倒计时
            if (mUipGameCountDown) mUipGameCountDown.BeginCountDown();

			// The starting animated camera targets the host's player id.
			ParamTable pt =  AnimCameraManager.Instance().GetParamTable(10001);
				pt.SetInt("TargetId",PlayerManager.Instance().GetHostPlayer().GetPlayerId());
			AnimCameraManager.Instance().CreateAnimCamera(EAnimCamera_Type.StartARoundCamera,pt);
            InitPos();
        }
		else if (nType == (int)ETimerType.ResultWait)//结果等待
		{
			SetState(EState.FinishEnd);
		}
		else if (nType == (int)ETimerType.MatchTimeOut)
		{
			MatchFinish();
		}
        else if (nType == (int)ETimerType.DeleteEffect)
        {
            ScreenBillboardManager.Instance().DestroyBillboard(mFinishEffectId);      
        }
        else if (nType == (int)ETimerType.WaitForEndRace)
        {
            // Repeats the finish marking of MatchOver for all players; BeginHide on the match
            // result page is called once per player inside the loop.
            Singleton<PlayerManager>.Instance().ForeachPlayerDo(delegate(Player player)
            {
                player.GetPlayerCraft().SetFinishMatch(true);
                if (!player.IsHost())
                {
                    player.StartFinish();
                }
                if (mMatchResult)
                    mMatchResult.BeginHide();
                return true;
            });

            // A chest popped for a finished host delays the result by 1.3 seconds.
            if (ShowChest())
                mRaceWaitTimer.Begin(1.3f, (int)ETimerType.ShowResult);
            else
                MatchResult();
            SceneDirectorManager.Instance().Stop(ESCENE_EFFECT_CONTROL_TYPE.All);
        }
        else if (nType == (int)ETimerType.ShowResult)
        {
            MatchResult();
        }
	}

    /// <summary>
    /// Pops a chest and returns true only if the host exists and has finished.
    /// </summary>
    bool ShowChest()
    {
        Player hostPlayer = PlayerManager.Instance().GetHostPlayer();
        if (hostPlayer != null)
            if (hostPlayer.GetRaceInfo().IsFinish())
            {
                ChestManager.Instance().PopChest();
                return true;
            }
        return false;
    }

	void ShowToast()
	{
		CareerChildData ccd = mGCData.mCCD;
		// No toast without career child data.
		if (ccd == null) return;		

        CareerManager.Instance().ShowMatchToast(mGCData.mCCD);
	}

    //实现ICountDown接口, 倒计时结束
	public virtual void OnFinishCountDown()
	{
        // Countdown end goes through MatchOver only, without the WaitForEndRace step.
        MatchOver();
	}

	//实现ICountDown接口, 倒计时结束后处理
	public virtual void OnFinishCountDownProcess()
	{
        // MatchResult still requires MatchOver to have run first.
        MatchResult();
	}

	/// <summary>
	/// Ends the match through MatchFinish, like the host reaching the line.
	/// </summary>
	public virtual void CountEnd()
	{
            MatchFinish();
	}
#endregion
}
