/*
 * Runs one single-player lap race, from loading the level and cars through the countdown, the race
 * itself and the result screens. OnGameLoaded builds the level, host car, AI cars, cameras and
 * HUD, then starts a one-second PreCreateEffect timer. From there OnRaceWaitTimer chains the
 * timers by their ETimerType value, and the countdown page, registered through
 * SetNotifyMatchBeginCountDown, leads to OnMatchBeginCountDown and the Playing state. When the
 * host finishes, MatchFinish runs MatchOver and waits two seconds, then MatchResult pays out and
 * moves to FinishEnd. Every handler shares mMatchState, and MatchOver and MatchResult refuse to
 * run from the wrong state.
 */
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using Object=UnityEngine.Object;

[System.Serializable]
public class GCNormalSpeed : GameCtrl, INotifyMatchBeginCountDown, INotifyRaceHander, INotifyRaceWaitTimer
{
	/// <summary>
	/// Declaration order matters: OnUpdate compares the int value against Playing, so MatchOver,
	/// Finish and FinishEnd count as at or past Playing.
	/// </summary>
	[System.Serializable]
	public enum EState
	{
		None,
		PreCreateEffect,
		SkipLoading,
		WaitCountDown,
		Playing,
		MatchOver,
		Finish,
		FinishEnd
	}
	////////////   Timer   ////////////
	[System.Serializable]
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
	//////////////////////////////////
	readonly private float RESULT_WAIT_TO_CONTINUE = 3;	//结果后待命时间
	/// <summary>
	/// Drives the match-flow timers, while mEffectTimer is a separate instance; OnUpdate advances
	/// both with the same deltaTime.
	/// </summary>
	private RaceWaitTimer	mRaceWaitTimer = null;//计数器
	//	UI	====================================================
	private UipGameCountDown mUipGameCountDown;//开始倒数
	
	//  重置车位置
	private ResetCraftBehave mResetCraftBehave = null;
	
	/// <summary>
	/// Created in OnGameLoaded, activated on each host lap change and deactivated in OnAbortMatch.
	/// </summary>
	private LapTips mLapTips;
	//特效计时器
	private RaceWaitTimer mEffectTimer;
	//结算出现胜利和失败字样
	private uint mFinishEffectId;
	
	/////////////////////////////////////////////////////////////////////////
	// 逻辑状态机
	/////////////////////////////////////////////////////////////////////////
	private EState mMatchState = EState.None;
	
	/// <summary>
	/// Plain assignment with no transition checks; callers such as MatchOver and MatchResult check
	/// the current state themselves.
	/// </summary>
	private void SetState( EState state )
	{
		mMatchState = state;
	}
	
	private EState GetState()
	{
		return mMatchState;
	}
	
	
	/////////////////////////////////////////////////////////////////////////
	// 风线支持
	/////////////////////////////////////////////////////////////////////////
	private WindLineGenerator mWindLineGenerator;
	
	
	/// <summary>
	/// Read from the current GameCtrlData under the key "NormalSpeed"; OnRestartMatch stores the
	/// same object under that key, so a restart reuses these settings.
	/// </summary>
	private NormalSpeedGameData mGCData=null;
	
	private UipInRace mUipInGame;
	private UipRaceResult mGameResult;
	private UipMatchResult mMatchResult;
	/////////////////////////////////////////////////////////////////////////
	// 构造
	/////////////////////////////////////////////////////////////////////////
	public GCNormalSpeed() : base()
	{
		SetMode( EGameCtrlMode.NormalSpeed );
	}
	
	private void FinishCheck()
	{
		if(GetState() == EState.FinishEnd)
		{
			if(InputManager.Instance().IsAnyTouch() )
				Singleton<GameCtrlManager>.Instance().AbortMatch();
		}
	}
	
	
	/// <summary>
	/// Builds the whole match in dependency order: level and scene director, race, minimap and
	/// items, host car, start points, AI cars, cameras, then manager ready calls, settings and UI
	/// pages. Each early return happens before the state and first timer are set, so the match then
	/// never leaves None.
	/// </summary>
	public override void OnGameLoaded()
	{
		mRaceWaitTimer = new RaceWaitTimer(this);
		
		mUipGameCountDown = (UipGameCountDown)Singleton<UiManager>.Instance().GetUiPage( typeof( UipGameCountDown ) );
		mUipGameCountDown.SetNotifyMatchBeginCountDown( this );
		
		// 提前创建的UIp
		mLapTips = new LapTips();
		mLapTips.PreCreated();
		
		mEffectTimer = new RaceWaitTimer(this);
		
		GameCtrlManager.NormalSpeedModeData normalSpeed = Singleton<GameCtrlManager>.Instance().GetDataNormalSpeedMode();
		GameCtrlData gameCtrlData = Singleton<GameCtrlManager>.Instance().GetCurGameCtrlData();
		// The cast requires the stored object to be NormalSpeedGameData, and a null result logs an
		// error and stops loading.
		mGCData = (NormalSpeedGameData)gameCtrlData.GetObject("NormalSpeed");
		if(mGCData ==null)
		{
			Debug.LogError("Missing GameData");
			return;
		}
		LevelData level = normalSpeed.mLevelData;
		
		// A nonzero mTotalLap overrides the mode default; with mTotalLap 0 and mTotalRound 3 the
		// race runs 3 laps.
		int curLap = mGCData.mTotalLap!=0?mGCData.mTotalLap:normalSpeed.mTotalRound;
		int AiCount = mGCData.mAiCount;
		
		//加载游戏证关卡
		Singleton<LevelManager>.Instance().LoadSPLevel( level.GetLevelID(),mGCData.mCCD.mIsForward);
		Singleton<SceneDirectorManager>.Instance().CreateLevelDirector(mGCData.mCCD);
		Singleton<SceneDirectorManager>.Instance().OnScenceInit();
		
		//创建Race
		Singleton<RaceManager>.Instance().ReadyNewRace( curLap );
		//加载小地图
		IndicatorManager.Instance().LoadIndicator(level.mSettingName);
		//加载随机可收集物品
		RandomSceneItemManager.Instance().LoadItems(level.GetLevelID(), false, mGCData.mCCD.mIsForward );
		//创建player管理器
		Player player = Singleton<PlayerManager>.Instance().CreateHostPlayer();
		if ( null == player ) Debug.LogError("Can't create host player");
		
		int carId = GarageManager.Instance().GetSelectedCarId();
		int testcarId = TestDriveManager.Instance().GetTestCarId(mGCData.mCCD);
		
		// The test-drive car replaces the garage car only in story mode and only when the id is
		// nonzero.
		if(testcarId != 0 && mGCData.mIsStoryMode)
			carId = testcarId;
		
		TraceHostPlayerPlayerCraft seleCarCraft = TraceHostPlayerPlayerCraft.CreateObj( carId, false );
		seleCarCraft.SetCraftSound(true);
		
		// 绑定
		player.SetPlayerCraft( seleCarCraft);
		//创建阴影
		seleCarCraft.CreateShadow("Prefabs/CraftShadow");

		//显示特效
		seleCarCraft.SetShowDrift(true);
		
		// 创建水面倒影RenderTex Object
		RealTimeCubeMapManager.Instance().CreateRenderTexObject(seleCarCraft, seleCarCraft.GetNative());
		
		// 设置主角车用户数据
		CarPhy.CarParam car = CarDataManager.Instance().GetNowCarParam( carId );
		
		if(car == null)
		{
			Debug.Log ("Missing CarParam");
			return;
		}
		
		seleCarCraft.GetCarAi().SetCarParam( car );
		TraceHostPlayerController lhost = seleCarCraft.GetController() as TraceHostPlayerController;
		
		if(lhost != null){
			lhost.mBanlanceSpeedPercent = car.GetSpeedPercent();
		}
		
		
		// AI car i takes start point i, and the host takes the point right after them; with 5 AI
		// cars the host uses index 5, so at least 6 points are needed.
		StartPoint[] spList = Singleton<LevelManager>.Instance().GetCurrentLevel().GetStartpointList();
		// An AI count that leaves no start point for the host stops loading here.
		if(spList.Length <= AiCount) {Debug.LogError("sp List overflow!" ); return;}
		
		UipInRace uipInGame = Singleton<UiManager>.Instance().GetUiPage(typeof(UipInRace)) as UipInRace ;
		Level level2 = null;
		if ( uipInGame )
		{
			Race race = Singleton<RaceManager>.Instance().GetRace();
			level2 = Singleton<LevelManager>.Instance().GetCurrentLevel();
			if (race != null && level2 != null)
			{
				// Length for the distance display is total laps times one lap's length, for
				// example 3 × 1200 = 3600.
				uipInGame.SetRaceLength(race.GetTotalLap() * level2.GetRaceLapLength());
			}
			uipInGame.RegisterRacePlayer( player );
		}
		
		// Host
		{
			//设置主角出发位置
			StartPoint sp = spList[AiCount];
			if(null != sp)
			{
				Vector3 temp = sp.GetPoint();
				// Match type 4 computes the position with ResetStartPointPos from the default
				// point and writes it into sp.mPoint, so the SetPosition and CalculateTrace calls
				// below use the adjusted point.
				if(4==mGCData.mCCD.mMatchType){
					temp = level2.ResetStartPointPos(sp.GetDefaultPoint());
				}
				sp.mPoint = temp;
				seleCarCraft.SetPosition( sp.GetPoint() );
				seleCarCraft.ResetDirection( sp.GetRotation() );
				seleCarCraft.CalculateTrace( true, sp, curLap );
			}
			
			seleCarCraft.SetWaitForStart( true );//把主角暂时放在障碍渲染层
		}
		
		// mAiCarList, mAiParam2 and mAiParam are indexed per AI, so each must hold at least
		// mAiCount entries.
		for (int i = 0 ; i < mGCData.mAiCount ; ++i )
		{
			AiPlayer newAi = Singleton<PlayerManager>.Instance().CreateAiPlayer();
			TraceAIPlayerCraft aiCar = TraceAIPlayerCraft.CreateObj(mGCData.mAiCarList[i], false );
			aiCar.SetCraftSound(false);
			newAi.SetPlayerCraft( aiCar );
			
			// AI cars get their parameters from GetCarData with level 1 rather than from
			// GetNowCarParam as the host does.
			car = CarDataManager.Instance().GetCarData(mGCData.mAiCarList[i],1);
			
			if(car == null)
			{
				Debug.Log ("Missing CarParam-"+mGCData.mAiCarList[i]+" "+(1));
				// Returning here leaves any later AI cars uncreated and skips cameras, settings
				// and the first timer.
				return;
			}
			
			aiCar.GetCarAi().SetCarParam( car );
			TraceAIController aiController = aiCar.GetController() as TraceAIController;
			if(aiController != null){
				aiController.SetBehindPercent(mGCData.mAiParam2[i]);
				aiController.mBanlanceSpeedPercent = mGCData.mAiParam[i];
			}
			
			// 取得出发位置索引
			StartPoint sp = spList[i];
			
			if(null != sp)
			{
				// The lateral AI offset comes from the x of the start point's default position.
				aiCar.GetCarAi().SetAIOffset(sp.GetDefaultPoint().x);
				
				// 把AI车REST到出发点
				aiCar.SetPosition(sp.GetPoint());
				aiCar.ResetDirection(sp.GetRotation());
				// 用出发点重新计算Trace
				aiCar.CalculateTrace(false, sp, curLap);
			}
			aiCar.SetWaitForStart(true);//把小车暂时放在障碍渲染层
			
			if ( uipInGame ) {
			uipInGame.RegisterRacePlayer( newAi );
			}
		}
		// 设置Camera
		CameraManager.Instance().BeginPlayerCamera( seleCarCraft.GetCarBodyNode() );
		CameraManager.Instance().BeginSmallMapCamera( seleCarCraft.GetNative() );
		//设置ScreenCamera
		Singleton<ScreenEffectManager>.Instance().AddScreenCamera(Camera.main);
		//风线
		mWindLineGenerator = new WindLineGenerator();
		mWindLineGenerator.BeginShow( seleCarCraft );
		
		//前置预操作
		Singleton<PlayerManager>.Instance().ReadyNewRace();
		Singleton<PlayerRankManager>.Instance().ReadyNewRace();
		Singleton<RaceHandlerManager>.Instance().ReadyNewRace( this );
		Singleton<RaceHandlerManager>.Instance().InitAllPlayerRace();	// inited call RaceHandler::OnPlayerInit
		
		// 通知
		Singleton<GameCtrlManager>.Instance().OnLapChange();
		Singleton<GameCtrlManager>.Instance().OnTotalLapChange();
		
		// 设置状态
		SetState( EState.PreCreateEffect );
		// The match flow starts here; after one second OnRaceWaitTimer receives PreCreateEffect.
		mRaceWaitTimer.Begin( 1.0f, (int)ETimerType.PreCreateEffect );
		
		mSetting.mCanPause = true;
		mSetting.mShowSpeed = true;
		mSetting.mShowRank = true;
		mSetting.mShowSmallMap = true;
		mSetting.mShowEnemyPos = true;
		mSetting.mShowMatchTime = true;
		mSetting.mShowLap = true;
		mSetting.mShowItemColumn = true;	// 显示 大招相关东东
		mSetting.mShowN2OPower = true;		// 显示 N2O
		mSetting.mEnableReset = true; //可以使用R
		// On-screen steering is enabled only when gravity steering is off.
		mSetting.mEnableScreenCtrl = !GravityManager.Instance().GetGravity();						// 屏幕开车禁用
		// 应用
		ApplySetting();
		
		CarEffectManager.Instance().InitEffects();
		
		mGameResult = (UipRaceResult)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRaceResult));
		mUipInGame = Singleton<UiManager>.Instance().GetUiPage( "UipInRace" ) as UipInRace;
		mMatchResult = (UipMatchResult)Singleton<UiManager>.Instance().GetUiPage(typeof(UipMatchResult) );
		
		Singleton<PlayerRankManager>.Instance().UpdateUIShow();
		Singleton<RaceSampleManager>.Instance().CalculateRaceSample();
		// Records one match join under both task ids 9 and 15.
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join,9,1);
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join,15,1);
	}
	
	
	/// <summary>
	/// Shared teardown of race activity, used by both MatchOver and OnAbortMatch.
	/// </summary>
	public virtual void EndRace()
	{
		ScreenControlManager.Instance().SetActivity( false );
		Singleton<SmallMapManager>.Instance().SetActivity( false );
		Singleton<PlayerRankManager>.Instance().SetActivity( false );
		CarEffectManager.Instance().Clear();
		
		// 风线
		if(mWindLineGenerator!=null)	mWindLineGenerator.EndShow();
		
		Singleton<RaceHandlerManager>.Instance().EndRace();
		Singleton<RaceManager>.Instance().EndRace();
		// 调用各模块EndRace
	}
	
	/// <summary>
	/// Runs only from Playing, otherwise it logs and returns. It hides the HUD, mutes the host car
	/// and shows the win or lose banner. A win is a top-three rank, or only first place in match
	/// type 4. Entering MatchOver stops the RaceManager and RaceHandlerManager updates in OnUpdate.
	/// </summary>
	private void MatchOver()
	{
		if ( GetState() != EState.Playing )
		{
			Debug.LogError( "Match mot playing!! Cur State: " + GetState() );
			return;
		}
		
		if( mUipInGame && mUipInGame.IsVisible() )mUipInGame.Hide();
		
		Player host = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if ( host != null )
		{
			host.GetPlayerCraft().SetCraftSound(false);
			
			bool isWin = Singleton<PlayerRankManager>.Instance().GetHostPlayerRank() <= 3;
			if(4==mGCData.mCCD.mMatchType){
				isWin = Singleton<PlayerRankManager>.Instance().GetHostPlayerRank() == 1;
			}
			mMatchResult.Show();
			if(isWin){
				mMatchResult.ShowSuccess();}
			else{
				mMatchResult.ShowFailed();
			}
		}
		
		CarEffectManager.Instance().Clear();
		
		EndRace();
		
		SetState( EState.MatchOver );
	}
	
	/// <summary>
	/// Runs only from MatchOver. The host's rank is read only if the host finished, otherwise rank
	/// stays 0 and the result counts as a loss.
	/// </summary>
	private void MatchResult()
	{
		if ( GetState() != EState.MatchOver )
		{
			Debug.LogError( "EState mot MatchOver!! Cur State: " + GetState() );
			return;
		}
		
		bool isWin = false;
		Player host = Singleton<PlayerManager>.Instance().GetHostPlayer();
		int rank = 0;
		
		if ( host != null && host.GetRaceInfo().IsFinish() )
		{
			rank = Singleton<PlayerRankManager>.Instance().GetHostPlayerRank();
			
			if ( rank <= 0 )
				Debug.LogError( "Can't get host player rank!" );
			if(rank <= 3)
				isWin = true;
		}

		//收起小地图
		if(mUipInGame)
		{
			if( mUipInGame.IsVisible()) mUipInGame.Hide();
			mUipInGame.ClearUi();
			
		}
		
		if(isWin){
			Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.Finish);
		}
		else{
			Singleton<SoundManager>.Instance().PlaySound(ESndGameSound.NotFinish);
		}
		
		int playerMoney = host.GetMoney();
		int earnMoney = 0;
		
		// Applies the bonus to the money the host already holds before any race reward is added.
		playerMoney += CalculateAdditionMoney(playerMoney);
		if(mGCData.mIsStoryMode)
		{
			if(mGameResult)
			{
				if(4 == mGCData.mCCD.mMatchType)
				{
					// In match type 4 only first place scores, worth 3, and any other rank saves
					// 0.
					CareerManager.Instance().SaveCareer( mGCData.mCCD, host.GetRaceInfo().GetTotalFinishTime(),
					                                    (rank == 1) ? 3 : 0);
					
					
					if(rank == 1)
						earnMoney += mGCData.mCCD.mReward[(rank - 1)];
					earnMoney += CalculateAdditionMoney(earnMoney);
					// The value passed for the rank display is 1 on a win and 7 otherwise.
					mGameResult.ShowResult( rank == 1,
					                       false, host.GetRaceInfo().GetTotalFinishTime(),
					                       (rank == 1)?1:7,
					                       earnMoney,
					                       playerMoney,
					                       CareerManager.Instance().GetBestTime( mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId ));
					
					playerMoney	+= earnMoney;
					
					if(rank == 1)
						CareerManager.Instance().RemindFinish(mGCData.mCCD.mCareerLevel);
				}
				else
				{
					CareerManager.Instance().SaveCareer( mGCData.mCCD, host.GetRaceInfo().GetTotalFinishTime(),
					                                    (rank >= 1 && rank <= 3) ? 3 - rank + 1 : 0);
					
					
					if(isWin)
						earnMoney += mGCData.mCCD.mReward[(rank - 1)];
					// For example, a base reward of 100 with a bonus of 30 gives earnMoney 130,
					// which is then added to playerMoney.
					earnMoney += CalculateAdditionMoney(earnMoney);
					mGameResult.ShowResult( isWin,
					                       false, host.GetRaceInfo().GetTotalFinishTime(),
					                       (rank),
					                       earnMoney,
					                       playerMoney,
					                       CareerManager.Instance().GetBestTime( mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId ));
					playerMoney	+= earnMoney;
				}
			}
			if(isWin)
				CareerManager.Instance().UnlockNextMap( mGCData.mCCD );
		}
		else//Quick Mode
		{
			QuickMatchManager.Instance().SaveCareer( mGCData.mCCD, host.GetRaceInfo().GetTotalFinishTime(),
			                                        (rank >= 1 && rank <= 3) ? 3 - rank + 1 : 0);
			
			// In quick mode no race reward is added, so earnMoney stays 0 and only playerMoney
			// with its bonus is shown and paid.
			if(mGameResult)mGameResult.ShowQuickResult(isWin,false,host.GetRaceInfo().GetTotalFinishTime(),(rank),earnMoney,playerMoney,QuickMatchManager.Instance().GetBestTime(mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId ));
			
			
			if(isWin )
				QuickMatchManager.Instance().UnlockNextMap( mGCData.mCCD );
			playerMoney += earnMoney;
		}
		// The combined sum of held money, bonuses and earnings is handed to MoneyAddition.
		WalletManager.Instance().MoneyAddition(playerMoney);
		
		SetState( EState.Finish );
		// Calls the ResultWait branch directly instead of starting a timer, so the state moves on
		// to FinishEnd inside this same call.
		OnRaceWaitTimer( (int)ETimerType.ResultWait );
		
		///////////////////   Achievement  ///////////////////
		if(isWin){
			AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_Victor, 1);
			TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor,9,1);
			TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor,15,1);
		}
		// playerMoney is cast to uint for the achievement and task counters.
		AchievementCollector.Instance().IncAndSyncAchieveData(EAchvDataType.DT_CoinPick, (uint)playerMoney);
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Currency_Get, 1, (uint)playerMoney);
	}
	//返回加成后的金钱数
	private int CalculateAdditionMoney(int getMoney)
	{
		// Returns only the extra amount, not the total. The privilege gain (the privileged reward
		// minus the base) is added to the base times the character skill ratio, and the result is
		// truncated to int. For example, a base of 100, a privileged reward of 120 and a ratio of
		// 0.1 give 20 + 10 = 30.
		int finalMoney = PrivilegeManager.Instance().CalculateRaceReward(EAdditionReward.AR_GoldCoin, getMoney) - getMoney;		// 获取 增益金币
		finalMoney = (int)(finalMoney + getMoney * CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_GoldAdd));	// 角色技能：获取金钱
		return finalMoney;
	}
	
	/// <summary>
	/// Ends racing at once, then waits two seconds before the WaitForEndRace step, and blocks going
	/// back until the match is cleaned up.
	/// </summary>
	private void MatchFinish()
	{
		MatchOver();
		mRaceWaitTimer.Begin( 2.0f, (int)ETimerType.WaitForEndRace );
		Singleton<GameCtrlManager>.Instance().SetCanBack( false );
	}
	
	/// <summary>
	/// Releases scene-level resources when the game scene is destroyed; the director is terminated
	/// after the environment effects.
	/// </summary>
	public override void OnGameDestroy()
	{
		RealTimeCubeMapManager.Instance().OnBeforDestoryScene();
		ObjectLoader.UnLoad();
		RandomSceneItemManager.Instance().OnGameDestroy();
		
		Singleton<RaceSampleManager>.Instance().ClearSampleList();
		GravityManager.Instance().SaveGravity();
		//call before the store memory release.
		Singleton<EnvironmentEffectManager>.Instance().OnBeforeDestory();
		Singleton<SceneDirectorManager>.Instance().Terminate();
	}
	
	/// <summary>
	/// Advances the timers first, so a timer callback that changes state this frame also affects
	/// which managers update below.
	/// </summary>
	public override void OnUpdate( float deltaTime )
	{
		// 计数器
		if( mRaceWaitTimer != null) mRaceWaitTimer.Update( deltaTime );
		if(mEffectTimer != null) mEffectTimer.Update(deltaTime);
		
		// 动画Camera
		Singleton<AnimCameraManager>.Instance().Update(deltaTime);
		
		// 各模块调用Update
		if(Singleton<PlayerManager>.Instance() != null) Singleton<PlayerManager>.Instance().Update( deltaTime );
		
		// Camera调用Update
		CameraManager.Instance().Update( deltaTime );
		
		// Race调用Update
		if( GetState() != EState.MatchOver )
		{
			Singleton<RaceManager>.Instance().Update( deltaTime );
			Singleton<RaceHandlerManager>.Instance().Update( deltaTime );
		}
		
		// 更新风线
		if(mWindLineGenerator!=null)	mWindLineGenerator.Update();
		
		//Specialized
		if(GetState() == EState.Playing)
		{
			Singleton<MissileManager>.Instance().Update( deltaTime );
			Singleton<PlayerRankManager>.Instance().UpdateRankUI();
		}
		// Scene hinders update from Playing onward, including the after-race states.
		if((int)GetState() >= (int)EState.Playing)
		{
			Singleton<SceneHinderManager>.Instance().Update(deltaTime);
		}
	}
	
	
	/// <summary>
	/// Runs the late-frame updates of reflections, environment effects, the scene director and the
	/// minimap indicators.
	/// </summary>
	public override void OnLateUpdate( float deltaTime )
	{
		RealTimeCubeMapManager.Instance().LateUpdate( deltaTime );
		Singleton<EnvironmentEffectManager>.Instance().LateUpdate( deltaTime );
		Singleton<SceneDirectorManager>.Instance().LateUpdate( deltaTime );
		IndicatorManager.Instance().Update(deltaTime);
	}
	
	
	/// <summary>
	/// Starts a new match with the same level data and the same NormalSpeedGameData, which
	/// OnGameLoaded then reads back under "NormalSpeed".
	/// </summary>
	public override void OnRestartMatch()
	{
		GameCtrlManager.NormalSpeedModeData normalSpeed = Singleton<GameCtrlManager>.Instance().GetDataNormalSpeedMode();
		// 逻辑
		GameCtrlData gameCtrlData = new GameCtrlData();
		gameCtrlData.SetObject("NormalSpeed",mGCData);
		
		// 开始新比赛
		if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch( normalSpeed.mLevelData, gameCtrlData ))
			Debug.LogError( "can not restart" );
		
		
	}
	
	/// <summary>
	/// Tears the match down from any state. The state is reset first, and the running timers and
	/// countdown are ended so no callback fires afterwards. Players are deleted before the level is
	/// unloaded.
	/// </summary>
	public override void OnAbortMatch()
	{
		SetState( EState.None );
		
		Singleton<MissileManager>.Instance().Release();
		ObjectLoader.UnLoad();
		IndicatorManager.Instance().OnEndScene();
		//清理驶道上的物体
		Singleton<SceneHinderManager>.Instance().ClearUp();
		RandomSceneItemManager.Instance().OnGameDestroy();
		
		
		
		Singleton<RaceSampleManager>.Instance().ClearSampleList();
		
		GravityManager.Instance().SaveGravity();
		
		if( mUipInGame )
		{
			if( mUipInGame.IsVisible() )mUipInGame.Hide();
			mUipInGame.ClearUi();
		}
		
		EndRace();
		
		if( mGameResult && mGameResult.IsVisible() ) mGameResult.Hide();
		if( mRaceWaitTimer != null && mRaceWaitTimer.IsBegin() ) mRaceWaitTimer.End();
		if( mUipGameCountDown && mUipGameCountDown.IsBegin() ) mUipGameCountDown.EndCountDown();
		if( mEffectTimer != null && mEffectTimer.IsBegin() ) mEffectTimer.End();
		
		mLapTips.Deactivate();
		
		Singleton<AnimCameraManager>.Instance().OnSceneDestroy();
		CameraManager.Instance().EndPlayerCamera();
		CameraManager.Instance().EndSmallMapCamera();
		Singleton<SmallMapManager>.Instance().SetActivity( false );
		Singleton<PlayerManager>.Instance().DeleteAllPlayer();
	    Singleton<LevelManager>.Instance().UnLoadLevel();
	}
	
	/// <summary>
	/// Reacts only to the host. Lap tips are shown only while the host's race is not yet finished.
	/// </summary>
	public virtual void OnRaceNewLap( Player player )
	{
		if ( player == Singleton<PlayerManager>.Instance().GetHostPlayer() )
		{
			Singleton<GameCtrlManager>.Instance().OnLapChange();
			
			if ( !player.GetRaceInfo().IsFinish() )
				mLapTips.Activate( player.GetRaceInfo().GetCurLap(), Singleton<RaceManager>.Instance().GetRace().GetTotalLap() );
		}
	}
	
	/// <summary>
	/// Every finishing player is added to the finish list in arrival order; only the host's finish
	/// ends the match.
	/// </summary>
	public virtual void OnRaceFinish( Player player )
	{
		Singleton<PlayerRankManager>.Instance().AddFinishPlayer( player );
		player.GetPlayerCraft().SetFinishMatch( true );
		
		if ( player.IsHost() ) MatchFinish();
		
		if(mUipInGame) mUipInGame.UnregisterRacePlayer( player );
	}
	
	public virtual void OnRaceShowReverseTip( Player player ){}
	public virtual void OnRaceHideReverseTip( Player player ){}
	
	/// <summary>
	/// Starts the reset behaviour only for the host and only when mResetCraftBehave is set.
	/// </summary>
	public virtual void OnRaceResetCheckpoint( Player player )
	{
		if ( player == Singleton<PlayerManager>.Instance().GetHostPlayer() )
		{
			if(mResetCraftBehave != null)
				mResetCraftBehave.Start( player );
		}
	}
	
	/// <summary>
	/// Makes every car renderable, clears the initial-position flag set by InitPos, binds the race
	/// notifications and enters Playing.
	/// </summary>
	public virtual void OnMatchBeginCountDown()
	{
		Player[] players = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		for ( int i = 0; i < players.Length; ++i )
		{
			//小车放在可渲染层
			players[i].GetPlayerCraft().SetWaitForStart(false);
			players[i].GetPlayerCraft().SetInitPos(false);
		}
		
		//绑定赛道通知
		if(Singleton<RaceManager>.Instance() != null) Singleton<RaceManager>.Instance().BeginRace();
		if(Singleton<RaceHandlerManager>.Instance() != null) Singleton<RaceHandlerManager>.Instance().BeginRace();
		
		//设置状态
		SetState( EState.Playing );
	}
	
	/// <summary>
	/// Marks every car as held at its initial position during the BeginWait stage, until the
	/// countdown begins.
	/// </summary>
	private void InitPos()
	{
		Player[] players = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		for ( int i = 0; i < players.Length; ++i )
		{
			//小车初始位置
			players[i].GetPlayerCraft().SetInitPos(true);
		}
	}
	
	/// <summary>
	/// Handles each finished timer by its ETimerType value. Several branches start the next timer,
	/// so the order of the stages is encoded here.
	/// </summary>
	public virtual void OnRaceWaitTimer( int userData )
	{
		if ( (int)ETimerType.PreCreateEffect == userData )
		{
			//关闭预加载界面
			ObjectLoader.HidePreLoad();
			//开始显示 场景界面
			Singleton<GameCtrlManager>.Instance().EndLoadScene();
			UipBlack black = ( UipBlack ) Singleton<UiManager>.Instance().GetUiPage( typeof( UipBlack ) );
			if( black ) black.Show();
			// Hides the loading screen, plays the level or boss music and starts the scene
			// effects, then waits 2.5 s for BeginWait.
			mRaceWaitTimer.Begin( 2.5f, (int)ETimerType.BeginWait);

            ShowToast();

			if(4 == mGCData.mCCD.mMatchType)
			{
				Singleton<LevelManager>.Instance().PlayBossLevelMusic();
				
			}
			else
			{
				Singleton<LevelManager>.Instance().PlayCurLevelMusic();
			}
			
			Singleton<SceneDirectorManager>.Instance().Start(ESCENE_EFFECT_CONTROL_TYPE.All);
			SetState( EState.WaitCountDown );
		}
		else if ( (int)ETimerType.BeginWait == userData )
		{
			if(mUipInGame)mUipInGame.Show();
			Singleton<GameCtrlManager>.Instance().SetCanBack( true );
			
			// Shows the HUD, starts the countdown and a start camera aimed at the host, and holds
			// all cars in place.
			if( mUipGameCountDown )mUipGameCountDown.BeginCountDown();
			
			ParamTable ptable = Singleton<AnimCameraManager>.Instance().GetParamTable(10001);
			ptable.SetInt("TargetId",Singleton<PlayerManager>.Instance().GetHostPlayer().GetPlayerId());
			Singleton<AnimCameraManager>.Instance().CreateAnimCamera(EAnimCamera_Type.StartARoundCamera,ptable);
			InitPos();
		}
		
		else if ( (int)ETimerType.ResultWait == userData )
		{
			// The Finish state ends here.
			SetState( EState.FinishEnd );
		}
		else if ( (int)ETimerType.MatchTimeOut == userData )
		{
			MatchFinish();
		}
		else if ( (int)ETimerType.DeleteEffect == userData )
		{
			Singleton<ScreenBillboardManager>.Instance().DestroyBillboard(mFinishEffectId);
		}
		else if ((int)ETimerType.WaitForEndRace == userData )
		{
			// The delegate returns true for every player; BeginHide runs inside it, so it is
			// called once per player.
			Singleton<PlayerManager>.Instance().ForeachPlayerDo(delegate( Player player )
			{
				player.GetPlayerCraft().SetFinishMatch( true );
				if ( !player.IsHost() ) player.StartFinish();
				if(mMatchResult) mMatchResult.BeginHide();
				return true;
			});
			
			// With a top-three finish a chest is popped and the results follow 1.3 s later through
			// ShowResult; otherwise they appear at once.
			if(ShowChest())
			{
				mRaceWaitTimer.Begin(1.3f,(int)ETimerType.ShowResult);
				
			}
			else
				MatchResult();
			Singleton<SceneDirectorManager>.Instance().Stop(ESCENE_EFFECT_CONTROL_TYPE.All);
		}
		else if((int)ETimerType.ShowResult== userData )
		{
			MatchResult();
		}
	}

	/// <summary>
	/// Pops a chest and returns true when the host ranks third or better, in every match type.
	/// </summary>
	private bool ShowChest()
    {
        int hostRank = Singleton<PlayerRankManager>.Instance().GetHostPlayerRank();
        if (hostRank <= 3)
        {

            ChestManager.Instance().PopChest();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Shows the match toast only when career data is present.
    /// </summary>
    private void ShowToast()
    {
        CareerChildData ccl = mGCData.mCCD;
        if (ccl == null)
            return;

        CareerManager.Instance().ShowMatchToast(mGCData.mCCD);
    }

	/// <summary>
	/// Routes the countdown-finish notice to MatchOver, whose state check makes it do nothing
	/// unless the state is Playing.
	/// </summary>
	public virtual void OnFinishCountDown()
    {
        MatchOver();
    }
	
    /// <summary>
    /// Routes this notice to MatchResult, which does nothing unless the state is MatchOver.
    /// </summary>
    public virtual void OnFinishCountDownProcess()
    {
        MatchResult();
    }
	
	/////////////////////////////////////////////////////////////////////////
	// 覆盖父类方法
	/////////////////////////////////////////////////////////////////////////
	public override void Main(){}
}
