/*
 * Runs an elimination race in which the last-ranked car is removed each time a countdown ends.
 * OnGameLoaded builds the level, the host and AI cars and the UI, then starts a chain of
 * RaceWaitTimer waits whose ETimerType ids return to OnRaceWaitTimer and move EState from
 * PreCreateEffect to WaitCountDown. The start countdown calls back OnMatchBeginCountDown, which
 * releases the cars and sets Playing. Each end of the eliminate page's countdown calls CountEnd,
 * until CheckFinish or the host finishing leads to MatchFinish, MatchOver, the WaitForEndRace wait
 * and MatchResult, which pays coins and reaches FinishEnd. OnUpdate drives both timers and gates
 * some managers on the current state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CarPhy;

[System.Serializable]
public class GCEliminate : GameCtrl, INotifyMatchBeginCountDown, INotifyRaceHander, INotifyRaceWaitTimer, ICountDown
{
    
    /// <summary>
    /// The declaration order matters: OnUpdate compares states numerically, so every state from
    /// Playing onward (MatchOver, Finish, FinishEnd) counts as "at or past Playing".
    /// </summary>
    [System.Serializable]
	public enum EState
	{
		None = 0,
		PreCreateEffect,
		SkipLoading,
		WaitCountDown,
		Playing,
		MatchOver,
		Finish,
		FinishEnd,
	}
    
    /// <summary>
    /// Each value is passed to RaceWaitTimer.Begin as user data and comes back as the userData
    /// argument of OnRaceWaitTimer, which picks the next step by it.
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
    
	private readonly float RESULT_WAIT_TO_CONTINUE = 3.0f;
	
	/// <summary>
	/// Timer for the staged flow: PreCreateEffect, BeginWait, WaitForEndRace and ShowResult are all
	/// begun on it.
	/// </summary>
	private RaceWaitTimer mRaceWaitTimer = null;
	private UipGameCountDown mUipGameCountDown = null;
	private ResetCraftBehave mResetCraftBehave = null;
	private LapTips mLapTips = null;
	
	/// <summary>
	/// Second timer, updated in OnUpdate next to mRaceWaitTimer and ended in OnAbortMatch if still
	/// running.
	/// </summary>
	private RaceWaitTimer mEffectTimer = null;
	/// <summary>
	/// Billboard id destroyed when the DeleteEffect wait comes back.
	/// </summary>
	private uint mFinishEffectId = 0;
	
	private EState mMatchState = EState.None;
	
	/// <summary>
	/// False while the first, warm-up countdown runs; CountEnd flips it on its first call, so every
	/// later countdown end is an elimination check.
	/// </summary>
	private bool mWarmUp = false;
	
	private WindLineGenerator mWindLineGenerator=null;
	
	private void SetState(EState state) { mMatchState = state; }
	private EState GetState() { return mMatchState; }
	
	/// <summary>
	/// Only in FinishEnd, the last state MatchResult reaches, does any touch abort the match
	/// through GameCtrlManager.
	/// </summary>
	private void FinishCheck()
	{
		if ( GetState() != EState.FinishEnd )
			return;
		
		if( InputManager.Instance().IsAnyTouch() )
		{
			Singleton<GameCtrlManager>.Instance().AbortMatch();
		}
	}
	
	/// <summary>
	/// The "Eliminate" object from the current GameCtrlData; it supplies warm-up and check times,
	/// lap and AI settings and the career data, and is handed on again by OnRestartMatch.
	/// </summary>
	private EliminateGameData mGCData = null;
	
	private UipInRace mUipInGame = null;
	private UipRaceResult mGameResult = null;
	private UipMatchResult mMatchResult = null;
	/// <summary>
	/// The eliminate page, registered as this controller's ICountDown target, so its countdown ends
	/// arrive in CountEnd.
	/// </summary>
	private UipEliminate mGameCountDown = null;
	
	public GCEliminate()
	{
		SetMode( EGameCtrlMode.Eliminate );
	}
	
	/// <summary>
	/// Each early return below comes before the PreCreateEffect wait is begun, so in those cases
	/// the state stays None and no timer step follows.
	/// </summary>
	public override void OnGameLoaded()
	{
		mRaceWaitTimer = new RaceWaitTimer(this);
		mUipGameCountDown = (UipGameCountDown)Singleton<UiManager>.Instance().GetUiPage(typeof(UipGameCountDown));
		mUipGameCountDown.SetNotifyMatchBeginCountDown(this);
		
		mLapTips = new LapTips();
		mLapTips.PreCreated();
		
		mEffectTimer = new RaceWaitTimer(this);
		
		GameCtrlManager.EliminateModeData mode = ( GameCtrlManager.EliminateModeData)Singleton<GameCtrlManager>.Instance().GetDataEliminateMode();
		GameCtrlData data = Singleton<GameCtrlManager>.Instance().GetCurGameCtrlData();
		mGCData = ( EliminateGameData)data.GetObject( "Eliminate" );
		
		LevelData level = mode.mLevelData;
		
		if ( mGCData == null )
		{
			Debug.LogError( "Missing GameData" );
			return;
		}
		
		mGameCountDown = ( UipEliminate)Singleton<UiManager>.Instance().GetUiPage(typeof(UipEliminate));
		
		if ( mGameCountDown == null )
		{
			Debug.LogError( "Missing Eliminate Page" );
			return;
		}
		
		mWarmUp = false;
		mGameCountDown.Register( this );
		// The warm-up time is loaded but held with StopCountDown; OnMatchBeginCountDown starts it
		// once the cars are released.
		mGameCountDown.SetTotalTime( mGCData.mWarmUpTime );
		mGameCountDown.StopCountDown();
		
		// A lap total of zero in the game data falls back to the mode's round count, e.g.
		// mTotalLap 0 and mTotalRound 3 give 3 laps.
		int totalLap = mGCData.mTotalLap != 0 ? mGCData.mTotalLap : mode.mTotalRound;
		int aiCount = mGCData.mAiCount;
		
		LevelManager.Instance().LoadSPLevel( level.GetLevelID(), mGCData.mCCD.mIsForward);
		SceneDirectorManager.Instance().CreateLevelDirector( mGCData.mCCD );	
		SceneDirectorManager.Instance().OnScenceInit();
		RaceManager.Instance().ReadyNewRace( totalLap );		
		IndicatorManager.Instance().LoadIndicator(level.mSettingName);
		
		RandomSceneItemManager.Instance().LoadItems( level.GetLevelID(), false,  mGCData.mCCD.mIsForward );
		
		// Create Host player
		Player btHost = PlayerManager.Instance().CreateHostPlayer();
		
		if ( btHost == null )
			Debug.LogError( "Can't create host player");
		
		int hostCarId = GarageManager.Instance().GetSelectedCarId();
		
		int testCarId = ( int)TestDriveManager.Instance().GetTestCarId( mGCData.mCCD );
		
		// The test car replaces the garage selection only in story mode and only when
		// TestDriveManager returns a nonzero id.
		if ( testCarId != 0 && mGCData.mIsStoryMode )
		{
			hostCarId = testCarId;	
		}
		
		TraceHostPlayerPlayerCraft btPlayerCraft = TraceHostPlayerPlayerCraft.CreateObj( hostCarId, false );
		
		btPlayerCraft.SetCraftSound( true );
		btHost.SetPlayerCraft( btPlayerCraft );
		btPlayerCraft.CreateShadow( "Prefabs/CraftShadow" );
		btPlayerCraft.SetShowDrift( true );
		RealTimeCubeMapManager.Instance().CreateRenderTexObject(
			btPlayerCraft, btPlayerCraft.GetNative());
		
		CarParam carParam = CarDataManager.Instance().GetNowCarParam( hostCarId );
		
		if ( carParam == null )
		{
			Debug.Log( "Missing CarParam" );
			return;
		}
		
		btPlayerCraft.GetCarAi().SetCarParam(carParam);
		TraceHostPlayerController hostController = btPlayerCraft.GetController() as TraceHostPlayerController;
		if( hostController != null )
		{
			hostController.mBanlanceSpeedPercent = carParam.GetMaxSafetySpeed();
		}
		
		StartPoint[] startPointList = LevelManager.Instance().GetCurrentLevel().GetStartpointList();
		
		// AI cars use start points 0 to aiCount-1 and the host uses index aiCount, so at least
		// aiCount+1 points are needed; with 5 AI a list of 5 points is rejected.
		if ( startPointList.Length <= aiCount )
		{
			Debug.LogError( "sp List overflow!" );
			return;
		}
		
		// The displayed race length is total laps times one lap's length, e.g. 3 laps of 1200 give
		// 3600.
		UipInRace uiInRace = Singleton<UiManager>.Instance().GetUiPage(typeof(UipInRace)) as UipInRace;
		if ( uiInRace )
		{
			Race race = RaceManager.Instance().GetRace();
			Level curLevel = LevelManager.Instance().GetCurrentLevel();
			if ( race != null && curLevel != null )
				uiInRace.SetRaceLength( race.GetTotalLap() * curLevel.GetRaceLapLength() );
			
			uiInRace.RegisterRacePlayer( btHost );
		}
		
		// Set First startpoint
		StartPoint sp = startPointList[aiCount];
		// The host takes slot aiCount, the one after all AI slots.
		if ( sp != null )
		{
			btPlayerCraft.SetPosition( sp.GetPoint() );
			btPlayerCraft.ResetDirection( sp.GetRotation() );
			btPlayerCraft.CalculateTrace( true, sp, totalLap );
		}
		// Cars stay held until OnMatchBeginCountDown clears this flag for every player.
		btPlayerCraft.SetWaitForStart( true );
		
		// Create AI player
		for ( int i = 0; i < mGCData.mAiCount; i++ )
		{
			AiPlayer ai = PlayerManager.Instance().CreateAiPlayer();
			TraceAIPlayerCraft btAICraft = TraceAIPlayerCraft.CreateObj( mGCData.mAiCarList[i], false );
			
			btAICraft.SetCraftSound( false );
			ai.SetPlayerCraft( btAICraft );
 			
			// A missing AI car entry returns out of OnGameLoaded, so the remaining AI, cameras and
			// the first timer are not set up.
			carParam = CarDataManager.Instance().GetCarData( mGCData.mAiCarList[i], 1 );
			
			if ( carParam == null )
			{
				Debug.Log( "Missing CarParam-" + mGCData.mAiCarList[i] + " " + 1 );
				return;
			}
			
			btAICraft.GetCarAi().SetCarParam(carParam);
			TraceAIController aiController = btAICraft.GetController() as TraceAIController;
			if( aiController != null )
			{
				// mAiParam2 and mAiParam are read at index i like mAiCarList, so each must hold at
				// least mAiCount entries.
				aiController.SetBehindPercent( mGCData.mAiParam2[i] );
				aiController.mBanlanceSpeedPercent = mGCData.mAiParam[i];
			}
	
			sp = startPointList[i];
			
			if ( sp != null )
			{
				// The AI's lateral offset comes from the start point's default x, keeping each AI
				// on its own line.
				btAICraft.GetCarAi().SetAIOffset( sp.GetDefaultPoint().x);
				btAICraft.SetPosition( sp.GetPoint() );
				btAICraft.ResetDirection( sp.GetRotation() );
				btAICraft.CalculateTrace( false, sp, totalLap );
			}
			btAICraft.SetWaitForStart( true );
			
			if ( uiInRace ) uiInRace.RegisterRacePlayer( ai );
		}
		
		// CameraManager
		CameraManager.Instance().BeginPlayerCamera( btPlayerCraft.GetCarBodyNode() );
		CameraManager.Instance().BeginSmallMapCamera( btPlayerCraft.GetNative() );
		ScreenEffectManager.Instance().AddScreenCamera( Camera.main );
		
		mWindLineGenerator=new WindLineGenerator();
		mWindLineGenerator.BeginShow(btPlayerCraft);

		// These run after every player is created, so the managers start from the full roster;
		// RaceHandlerManager gets this controller, which implements INotifyRaceHander.
		PlayerManager.Instance().ReadyNewRace();
		PlayerRankManager.Instance().ReadyNewRace();
		RaceHandlerManager.Instance().ReadyNewRace( this );
		RaceHandlerManager.Instance().InitAllPlayerRace();
		
		// Update UI
		GameCtrlManager.Instance().OnLapChange();
		GameCtrlManager.Instance().OnTotalLapChange();
		
		SetState( EState.PreCreateEffect );
		
		// First link of the timer chain; after 1 s OnRaceWaitTimer handles PreCreateEffect.
		mRaceWaitTimer.Begin( 1.0f, (int)ETimerType.PreCreateEffect );
		
		// Init Setting
		mSetting.mCanPause = true;
		mSetting.mShowSpeed = true;
		mSetting.mShowRank = true;
		mSetting.mShowSmallMap = true;
		mSetting.mShowEnemyPos = true;
		mSetting.mShowMatchTime = false;
		mSetting.mShowLap = false;
		mSetting.mShowItemColumn = true;
		mSetting.mShowN2OPower = true;
		mSetting.mEnableReset = true;
		// Screen controls are on exactly when GravityManager reports gravity steering off.
		mSetting.mEnableScreenCtrl= !GravityManager.Instance().GetGravity();
		
		ApplySetting();
		CarEffectManager.Instance().InitEffects();

		mGameResult = ( UipRaceResult )Singleton<UiManager>.Instance().GetUiPage(typeof(UipRaceResult));
		mUipInGame = Singleton<UiManager>.Instance().GetUiPage( "UipInRace" ) as UipInRace;	
		mMatchResult = (UipMatchResult)Singleton<UiManager>.Instance().GetUiPage( typeof(UipMatchResult) );
		
		PlayerRankManager.Instance().UpdateUIShow();
		RaceSampleManager.Instance().CalculateRaceSample();
		
		// One join is counted under both the elimination and the general match categories.
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join,(int)ETaskMatchPlayMode.TMPM_Elimination,1);
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join,(int)ETaskMatchType.TMP_General,1);
		
		if ( mUipInGame )
			mUipInGame.ShowRacingProgress( false );
	}

	/// <summary>
	/// Shuts down race-time managers and effects; called by MatchOver, and by OnAbortMatch only
	/// when the abort happens during Playing.
	/// </summary>
	public virtual void EndRace()
	{
		ScreenControlManager.Instance().SetActivity( false );
		SmallMapManager.Instance().SetActivity( false );
		PlayerRankManager.Instance().SetActivity( false );
		CarEffectManager.Instance().Clear();
		
		if(mWindLineGenerator!=null) mWindLineGenerator.EndShow();
		
		RaceHandlerManager.Instance().EndRace();
		RaceManager.Instance().EndRace();
	}
	
	/// <summary>
	/// Valid only from Playing, which also keeps a second call after the state has moved on from
	/// ending the race again.
	/// </summary>
	private void MatchOver()
	{	
		if ( GetState() != EState.Playing )
		{
			Debug.LogError( "Match mot playing!! Cur State: " + GetState() );
			return;
		}
		
		if ( mUipInGame && mUipInGame.IsVisible() )
			mUipInGame.Hide();
		
		Player player = PlayerManager.Instance().GetHostPlayer();
		if ( player != null )
		{
			Race race = RaceManager.Instance().GetRace();
			
			// With no race the method returns before EndRace, so the state stays Playing.
			if ( race == null )
				return;
			
			player.GetPlayerCraft().SetCraftSound( false );
			
			// Ranks 1 to 3 count as success: rank 3 gives true, rank 4 false.
			bool finish = PlayerRankManager.Instance().GetHostPlayerRank() <= 3;
			mMatchResult.Show();
			if ( finish )
			{
				mMatchResult.ShowSuccess();
				// Only a successful host is marked finished, with the race's current time.
				player.SetRaceIsFinished( false, race.GetCurrentTime() );
			}
			else 
			{
				mMatchResult.ShowFailed();
			}
		}
		
		CarEffectManager.Instance().Clear();
		EndRace();
		SetState( EState.MatchOver );
	}
	
	public virtual void OnRaceNewLap( Player player )
	{

	}
	
	/// <summary>
	/// Every finishing player is ranked and frozen, but only the host's finish ends the whole
	/// match.
	/// </summary>
	public virtual void OnRaceFinish( Player player )
	{
		PlayerRankManager.Instance().AddFinishPlayer( player );
		player.GetPlayerCraft().SetFinishMatch( true );
		
		if ( player.IsHost() )
		{
			MatchFinish();
		}
		
		if ( mUipInGame )
			mUipInGame.UnregisterRacePlayer( player );
	}

	public virtual void OnRaceShowReverseTip( Player player )
	{
		
	}
	
	public virtual void OnRaceHideReverseTip( Player player )
	{
		
	}
	
	/// <summary>
	/// The reset behaviour runs only for the host, and only when mResetCraftBehave is set.
	/// </summary>
	public virtual void OnRaceResetCheckpoint( Player player )
	{
		if ( player == Singleton<PlayerManager>.Instance().GetHostPlayer() && mResetCraftBehave != null )
		{
			mResetCraftBehave.Start( player );
		}
	}
	
	/// <summary>
	/// Called in the BeginWait step; OnMatchBeginCountDown clears the same flag when the cars are
	/// released.
	/// </summary>
	private void InitPos()
	{
		Player[] PlayerArray = PlayerManager.Instance().GetAllPlayerArray();
		for ( int i = 0; i  < PlayerArray.Length; i++ )
		{
			PlayerArray[i].GetPlayerCraft().SetInitPos( true );
		}
	}
	
	/// <summary>
	/// Called by UipGameCountDown, registered in OnGameLoaded, when the start countdown ends: cars
	/// are released, the warm-up countdown on the eliminate page starts and the race begins.
	/// </summary>
	public virtual void OnMatchBeginCountDown()
	{
		Player[] PlayerArray = PlayerManager.Instance().GetAllPlayerArray();
		for ( int i = 0; i  < PlayerArray.Length; i++ )
		{
			PlayerArray[i].GetPlayerCraft().SetWaitForStart( false );
			PlayerArray[i].GetPlayerCraft().SetInitPos( false );
		}
		
		if ( mGameCountDown )
		{
			mGameCountDown.StartCountDown();
			mGameCountDown.StarWarmup();
		}
		
		if ( RaceManager.Instance() != null )
			RaceManager.Instance().BeginRace();
		
		if ( RaceHandlerManager.Instance() != null )
			RaceHandlerManager.Instance().BeginRace();
		
		SetState( EState.Playing );
	}
	
	/// <summary>
	/// Runs only in MatchOver; it settles the coin reward and moves on through Finish to FinishEnd.
	/// </summary>
	private void MatchResult()
	{
		if(GetState()!=EState.MatchOver)
		{
			Debug.LogError("EState mot MatchOver!! Cur State: "+GetState());
			return;
		}
		
		if(mGameCountDown)
		{
			mGameCountDown.StopCountDown();
		}
		
		if( mUipInGame )
		{
			if ( mUipInGame.IsVisible() )
				mUipInGame.Hide();
			
			mUipInGame.ClearUi();
		}
		
		Player player = PlayerManager.Instance().GetHostPlayer();
		int chestBonus = 0;
		if ( player != null )
		{
			bool finish = PlayerRankManager.Instance().GetHostPlayerRank() <= 3;
			if ( finish )
				SoundManager.Instance().PlaySound( ESndGameSound.Finish );
			else
				SoundManager.Instance().PlaySound( ESndGameSound.NotFinish );
			
			int gotMoney = player.GetMoney();
			int rank = PlayerRankManager.Instance().GetHostPlayerRank();
			
			// Privilege and character bonuses are added on top of the coins picked up, e.g. 100
			// coins with a +30 bonus give 130.
			gotMoney += CalculateAdditionMoney( gotMoney );
			
			if ( mGCData.mIsStoryMode )
			{
				if ( finish )
				{
					// Stars are 4 - rank for ranks 1 to 3, so rank 1 saves 3 and rank 3 saves 1.
					CareerManager.Instance().SaveCareer( mGCData.mCCD,
					                                    player.GetRaceInfo().mCurLapTime,
					                                    rank <= 3 ? ( 4 - rank ) : 0 );
					// mReward is indexed by rank - 1, so rank 1 reads entry 0; this runs only on
					// success, so rank is 1 to 3.
					chestBonus += mGCData.mCCD.mReward[rank - 1];
				}
			
				// The chest reward gets its own bonus; when the host did not finish, chestBonus is
				// 0 and so is the bonus.
				chestBonus +=  CalculateAdditionMoney( chestBonus );
			
				if ( mGameResult )
					mGameResult.ShowResult( finish,
					                        false,
					                       	player.GetRaceInfo().mCurLapTime,
					                       	rank, 
											chestBonus,
					                       	gotMoney,
					                       	CareerManager.Instance().GetBestTime( mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId ) );
	
				// The chest reward joins the coins only after the result page got both values
				// apart.
				gotMoney += chestBonus;
				
				if ( finish )
					CareerManager.Instance().UnlockNextMap( mGCData.mCCD );
			}
			else
			{
				if ( finish )
				{
					QuickMatchManager.Instance().SaveCareer( mGCData.mCCD,
					                                    player.GetRaceInfo().mCurLapTime,
					                                    rank <= 3 ? ( 4 - rank ) : 0 );
				}
				
				// In quick matches there is no base reward and the coins already hold their bonus,
				// so the chest bonus stays 0.
				if ( mGameResult )
					mGameResult.ShowQuickResult( finish,
					                        	false,
					                        	player.GetRaceInfo().mCurLapTime,
					                        	rank, 
					                        	chestBonus,
					                        	gotMoney,
					                        	QuickMatchManager.Instance().GetBestTime( mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId ) );
				
				if ( finish )
					QuickMatchManager.Instance().UnlockNextMap( mGCData.mCCD );
				
				gotMoney += chestBonus;
			}
			
			WalletManager.Instance().MoneyAddition( gotMoney );
			
			if ( mGameCountDown )
			{
				mGameCountDown.StopCountDown();
				mGameCountDown.Hide();
			}
			
			// Calling the ResultWait handler directly moves Finish straight on to FinishEnd, where
			// FinishCheck accepts a touch.
			SetState(EState.Finish);
			OnRaceWaitTimer((int)ETimerType.ResultWait);
		
			if ( finish )
			{
				AchievementCollector.Instance().IncAndSyncAchieveData( EAchvDataType.DT_Victor, 1 );
				
				TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor,(int)ETaskMatchPlayMode.TMPM_Elimination,1);
				TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Victor,(int)ETaskMatchType.TMP_General,1);
			}
			
			// The final coin total, chest reward included in story mode, feeds both counters.
			AchievementCollector.Instance().IncAndSyncAchieveData( EAchvDataType.DT_CoinPick, (uint)gotMoney );
			TaskDataCollector.Instance().IncAndSynTaskData( ETaskDataType.DT_Currency_Get, (int)ETaskVirtualCurrencyPort.TVC_GoldCoin,(uint)gotMoney );
		}
	}
	
	/// <summary>
	/// Returns only the extra amount: the privilege result minus the input, plus the input times
	/// the gold skill ratio cut to an int; e.g. 100 coins, privilege 120 and ratio 0.15 give 20 +
	/// 15 = 35.
	/// </summary>
	private int CalculateAdditionMoney( int getMoney )
	{
		int moneyTotalChange = PrivilegeManager.Instance().CalculateRaceReward( EAdditionReward.AR_GoldCoin, getMoney ) - getMoney;
		moneyTotalChange += (int)( getMoney * CharacterManager.Instance().GetCurCharacterSkillRatio( ESkillType.ST_GoldAdd ) );
		
		return moneyTotalChange;
	}
	
	/// <summary>
	/// The WaitForEndRace wait is begun even when MatchOver returned early because the state was
	/// not Playing.
	/// </summary>
	private void MatchFinish()
	{
		MatchOver();
		mRaceWaitTimer.Begin( 2.0f, (int)ETimerType.WaitForEndRace );
		GameCtrlManager.Instance().SetCanBack( false );
	}
	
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
	/// Race and handler updates are skipped only in MatchOver and run in every other state,
	/// including Finish and FinishEnd.
	/// </summary>
	public override void OnUpdate( float deltaTime )
	{	
		if ( mRaceWaitTimer != null )
			mRaceWaitTimer.Update( deltaTime );
		
		if ( mEffectTimer != null )
			mEffectTimer.Update( deltaTime );
		
		AnimCameraManager.Instance().Update( deltaTime );
		
		if ( PlayerManager.Instance() != null )
			PlayerManager.Instance().Update( deltaTime );
		
		CameraManager.Instance().Update( deltaTime );
		
		if ( GetState() != EState.MatchOver )
		{
			RaceManager.Instance().Update( deltaTime );
			RaceHandlerManager.Instance().Update( deltaTime );
		}
		if(mWindLineGenerator!=null) mWindLineGenerator.Update();
		if ( GetState() == EState.Playing )
		{
			MissileManager.Instance().Update( deltaTime );
			PlayerRankManager.Instance().UpdateRankUI();
		}
		
		// Relies on EState's order: Playing and every later state update the scene hinders.
		if ( (int)GetState() >= (int)EState.Playing )
		{
			SceneHinderManager.Instance().Update( deltaTime );
		}
	}
	
	public override void OnLateUpdate( float deltaTime )
	{
		RealTimeCubeMapManager.Instance().LateUpdate(deltaTime);
		EnvironmentEffectManager.Instance().LateUpdate( deltaTime );
		SceneDirectorManager.Instance().LateUpdate( deltaTime );
		IndicatorManager.Instance().Update( deltaTime );
	}
	
	/// <summary>
	/// Wraps the same game data under the "Eliminate" key, the key OnGameLoaded reads, so the
	/// restarted match uses identical settings.
	/// </summary>
	public override void OnRestartMatch()
	{
		GameCtrlManager.EliminateModeData mode = ( GameCtrlManager.EliminateModeData)Singleton<GameCtrlManager>.Instance().GetDataEliminateMode();
		
		GameCtrlData data = new GameCtrlData();
		data.SetObject( "Eliminate", mGCData );
		
		if ( !Singleton<GameCtrlManager>.Instance().BeginNewMatch( mode.mLevelData, data ) )
			Debug.LogError( "can not restart" );
	}
	
	public override void OnAbortMatch()
	{
		// The state is set to None first; the state from before the abort decides further down
		// whether EndRace is called from here.
		EState prevState = GetState();
		SetState( EState.None );
		
		MissileManager.Instance().Release();
		ObjectLoader.UnLoad();
		IndicatorManager.Instance().OnEndScene();
		SceneHinderManager.Instance().ClearUp();
		RandomSceneItemManager.Instance().OnGameDestroy();
		RaceSampleManager.Instance().ClearSampleList();
		GravityManager.Instance().SaveGravity();
		if ( mUipInGame )
		{
			if ( mUipInGame.IsVisible() )
				mUipInGame.Hide();
			
			mUipInGame.ClearUi();
		}
		
		if ( prevState == EState.Playing )
			EndRace();
		
		if ( mGameResult && mGameResult.IsVisible() )
				mGameResult.Hide();
		
		// Each timer and the start countdown are ended only if running.
		if ( mRaceWaitTimer != null && mRaceWaitTimer.IsBegin() )
			mRaceWaitTimer.End();
		
		if ( mUipGameCountDown && mUipGameCountDown.IsBegin() )
			mUipGameCountDown.EndCountDown();
		
		if ( mEffectTimer != null && mEffectTimer.IsBegin() )
			mEffectTimer.End();
		
		mLapTips.Deactivate();
		
		AnimCameraManager.Instance().OnSceneDestroy();
		CameraManager.Instance().EndPlayerCamera();
		CameraManager.Instance().EndSmallMapCamera();
		
		SmallMapManager.Instance().SetActivity( false );
		// Players are deleted before the level is unloaded.
		PlayerManager.Instance().DeleteAllPlayer();
		LevelManager.Instance().UnLoadLevel();
	}
	
	/// <summary>
	/// True when only two enabled players remain, or when the host ranks last; e.g. 4 players with
	/// the host 4th give true, 2nd give false, and a null list gives false.
	/// </summary>
	private bool CheckFinish()
	{
		int rank = PlayerRankManager.Instance().GetHostPlayerRank();
		
		Player[] players = PlayerManager.Instance().GetEnablePlayerList();
		return players != null ? ( players.Length == 2 ? true : ( rank == players.Length ) ) : false;
	}
	
	/// <summary>
	/// The first call ends the warm-up and restarts the countdown with the check time; each later
	/// call either finishes the match or disables the last entry of the ranked list, removes its
	/// map sign and rank, and restarts the countdown.
	/// </summary>
	public virtual void CountEnd()
	{
		if ( !mWarmUp )
		{
			mWarmUp = true;
			mGameCountDown.SetTotalTime( mGCData.mCheckTime );
			mGameCountDown.StartCountDown();
			mGameCountDown.EndWarmup();
			return;
		}
		
		if ( CheckFinish() )
		{
			MatchFinish();
			return;
		}
		
		List<Player> aliveRankList = PlayerRankManager.Instance().GetRankEnablePlayerList();
		// The last entry of the ranked list is the lowest-ranked enabled player.
		Player player = aliveRankList[aliveRankList.Count - 1];
		if ( player != null )
		{
			player.SetEnable( false );
			CameraManager.Instance().GetSmallMapCamera().DeletePlayerSign( (uint)player.GetPlayerId() );
			PlayerRankManager.Instance().RemovePlayer( player );
		
			mGameCountDown.ShowEliminate( aliveRankList.Count );
			mGameCountDown.SetTotalTime( mGCData.mCheckTime );
			mGameCountDown.StartCountDown();
		}
	}
	
	/// <summary>
	/// Dispatches on the ETimerType that was passed to Begin; every branch returns, so one call
	/// handles one step.
	/// </summary>
	public virtual void OnRaceWaitTimer( int userData )
	{
		if ( userData == (int)ETimerType.PreCreateEffect )
		{
			ObjectLoader.HidePreLoad();
			GameCtrlManager.Instance().EndLoadScene();
			
			UipBlack black = ( UipBlack )Singleton<UiManager>.Instance().GetUiPage(typeof(UipBlack));
			if ( black ) black.Show();
			
			// Ends loading, shows the black page and waits 2.5 s before BeginWait, with the state
			// set to WaitCountDown.
			mRaceWaitTimer.Begin( 2.5f, (int)ETimerType.BeginWait );
			ShowToast();
			
			LevelManager.Instance().PlayCurLevelMusic();
			SceneDirectorManager.Instance().Start( ESCENE_EFFECT_CONTROL_TYPE.All );
			
			SetState( EState.WaitCountDown );
			
			return;
		}
		
		if ( userData == (int)ETimerType.BeginWait )
		{
			if ( mUipInGame )
				mUipInGame.Show();
			
			GameCtrlManager.Instance().SetCanBack( true );
			
			if ( mUipGameCountDown )
				mUipGameCountDown.BeginCountDown();
			
			// Starts the opening camera aimed at the host player's id.
			ParamTable animParam = (ParamTable)AnimCameraManager.Instance().GetParamTable( (int)EParamTableType.T_StartARoundCamera );
			animParam.SetInt( "TargetId", PlayerManager.Instance().GetHostPlayer().GetPlayerId() );
			AnimCameraManager.Instance().CreateAnimCamera( EAnimCamera_Type.StartARoundCamera, animParam );			
			
			InitPos();
			
			return;
		}
		
		if ( userData == (int)ETimerType.ResultWait )
		{
			SetState( EState.FinishEnd );
			return;
		}
		
		if ( userData == (int)ETimerType.MatchTimeOut )
		{
			MatchFinish();
			return;
		}
		
		if ( userData == (int)ETimerType.DeleteEffect )
		{
			ScreenBillboardManager.Instance().DestroyBillboard( mFinishEffectId );
			return;
		}
		
		if ( userData == (int)ETimerType.WaitForEndRace )
		{
			// Marks every player finished, starts the finish routine for all but the host and
			// begins hiding the match result page.
			PlayerManager.Instance().ForeachPlayerDo(
				delegate( Player player )
				{
					player.GetPlayerCraft().SetFinishMatch( true );
					
					if ( !player.IsHost() )
						player.StartFinish();
					
					if ( mMatchResult )
						mMatchResult.BeginHide();
					
					return true;
				});
			
			// On a top-three rank the chest pops and the result waits 1.3 s; otherwise MatchResult
			// runs at once.
			if ( ShowChest() )
			{
				mRaceWaitTimer.Begin( 1.3f, (int)ETimerType.ShowResult );
			}
			else
			{
				MatchResult();
			}
			
			SceneDirectorManager.Instance().Stop( ESCENE_EFFECT_CONTROL_TYPE.All );
			
			return;
		}
		
		if ( userData == (int)ETimerType.ShowResult )
		{
			MatchResult();
			return;
		}
	}
	
	/// <summary>
	/// Pops the chest as a side effect, then returns true for ranks 1 to 3.
	/// </summary>
	private bool ShowChest()
	{
		if ( PlayerRankManager.Instance().GetHostPlayerRank() <= 3  )
		{
			ChestManager.Instance().PopChest();
			return true;
		}
		else
			return false;
	}
	
	/// <summary>
	/// A match without career data shows no toast.
	/// </summary>
	private void ShowToast()
	{
		CareerChildData mCCD = mGCData.mCCD;
		
		if ( mCCD == null )
			return;
		
		CareerManager.Instance().ShowMatchToast( mGCData.mCCD );
	}
	
	/// <summary>
	/// Another path into MatchOver; its Playing check rejects a call once the match is already
	/// over.
	/// </summary>
	public virtual void OnFinishCountDown()
	{
		MatchOver();
	}
	
	/// <summary>
	/// Another path into MatchResult, which does nothing unless the state is MatchOver.
	/// </summary>
	public virtual void OnFinishCountDownProcess()
	{
		MatchResult();
	}

}
