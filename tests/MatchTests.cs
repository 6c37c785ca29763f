using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Matches and game control, through the game as the host starts it: the main loader and the
// game's main object in the first scene, and whole frames.
public class MatchTests : IDisposable
{
	// A game control that notes what GameCtrlManager does with it.
	private class NotedCtrl : GameCtrl
	{
		public List<string> mCalls = new List<string>();

		public NotedCtrl()
		{
			SetMode(EGameCtrlMode.NormalSpeed);
		}

		public override void OnGameLoaded() { mCalls.Add("loaded in " + Application.loadedLevelName); }
		public override void OnGameDestroy() { mCalls.Add("destroyed"); }
		public override void OnUpdate(float deltaTime) { if (!mCalls.Contains("update")) mCalls.Add("update"); }
	}

	private readonly string mDataPath;
	private bool mTapped;

	public MatchTests()
	{
		mDataPath = TestGame.Begin();
	}

	public void Dispose()
	{
		TestGame.End(mDataPath);
	}

	private static UiPage Page(Type type)
	{
		return Singleton<UiManager>.Instance().GetUiPage(type);
	}

	// The race-ready page of the first career stage, with the player's car 12003 bought and
	// steered by touch, then its start button pressed.
	private static CareerChildData StartCareerRace()
	{
		GravityManager.Instance().SetGravity(false);
		GarageManager.Instance().AddBuyCar(12003);
		GarageManager.Instance().SetSelectedCarId(12003);
		CareerChildData ccd = CareerManager.Instance().GetCareer(1).mChildData[0];
		LevelData level = Singleton<LevelDataManager>.Instance().GetData(ccd.mMapId);
		Singleton<RaceReadyManager>.Instance().SetChanllengeData(CareerManager.Instance().CareerChanllengeForPage(ccd.mMatchType, ccd, level));
		Singleton<UiManager>.Instance().ShowNextPage(typeof(UipFirstMain), typeof(UipRaceReady));
		EngineHost.RunFrames(2);
		EngineHost.Tap(1020, 645);
		EngineHost.RunFrames(3);
		return ccd;
	}

	// The player's finger keeps the host's car on the road: a touch on the side it must turn to.
	private void Drive(Func<bool> until)
	{
		for (int i = 0; i < 6000 && !until(); i++)
		{
			HostPlayer host = Singleton<PlayerManager>.Instance().GetHostPlayer();
			float steer = host != null ? host.GetPlayerCraft().GetCarAi().GetPathSteer() : 0;
			mTapped = !mTapped && Math.Abs(steer) > 0.05f;
			if (mTapped)
				EngineHost.Tap(steer > 0 ? 900 : 300, 400);
			EngineHost.RunFrames(1);
		}
	}

	[Fact]
	public void BeginNewGameCtrlStartsTheNewControlOnceItsLevelIsLoadedAndDropsTheOld()
	{
		TestGame.Start();
		NotedCtrl first = new NotedCtrl();
		Singleton<GameCtrlManager>.Instance().BeginNewGameCtrl(first);
		GameCtrl menu = Singleton<GameCtrlManager>.Instance().GetCurGameCtrl();
		Assert.IsType<GCStandaloneMain>(menu);
		Assert.Same(first, Singleton<GameCtrlManager>.Instance().GetNextGameCtrl());
		Assert.Empty(first.mCalls);

		EngineHost.RunFrames(1);
		Assert.Equal(GameCtrlManager.RACE_LEVEL, Application.loadedLevelName);
		Assert.Empty(first.mCalls);
		EngineHost.RunFrames(1);
		Assert.Same(first, Singleton<GameCtrlManager>.Instance().GetCurGameCtrl());
		Assert.Null(Singleton<GameCtrlManager>.Instance().GetNextGameCtrl());
		Assert.False(menu.HasLoadedScene());
		Assert.Equal(new[] { "loaded in Race", "update" }, first.mCalls);

		NotedCtrl second = new NotedCtrl();
		Singleton<GameCtrlManager>.Instance().BeginNewGameCtrl(second);
		EngineHost.RunFrames(2);
		Assert.Equal(new[] { "loaded in Race", "update", "destroyed" }, first.mCalls);
		Assert.Equal(new[] { "loaded in Race", "update" }, second.mCalls);
		Assert.Equal(EGameCtrlMode.NormalSpeed, Singleton<GameCtrlManager>.Instance().GetCurMode());
	}

	[Fact]
	public void NormalSpeedMatchFromRaceReadyCountsDownRunsItsLapsAndPaysTheResult()
	{
		TestGame.Start();
		CareerChildData ccd = StartCareerRace();
		Assert.Equal("Race", Application.loadedLevelName);
		Assert.IsType<GCNormalSpeed>(Singleton<GameCtrlManager>.Instance().GetCurGameCtrl());
		Player[] players = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		Assert.Equal(1 + ccd.mCareerLevelData.mAiCount, players.Length);
		HostPlayer host = Singleton<PlayerManager>.Instance().GetHostPlayer();

		// The cars wait on the grid through the countdown.
		UiPage countDown = Page(typeof(UipGameCountDown));
		Drive(() => countDown.IsVisible());
		Vector3 grid = host.GetPlayerCraft().GetPosition();
		EngineHost.RunFrames(150);
		Assert.True(countDown.IsVisible());
		Assert.Equal(grid, host.GetPlayerCraft().GetPosition());

		UipInRace inRace = (UipInRace)Page(typeof(UipInRace));
		Drive(() => host.GetRaceInfo().GetCurLap() == 2);
		Assert.Equal("2/" + ccd.mLap, inRace.mRoundNumber.GetText());
		Drive(() => host.GetRaceInfo().IsFinish());
		int rank = Singleton<PlayerRankManager>.Instance().GetHostPlayerRank();
		foreach (Player player in players)
			Assert.Equal(ccd.mLap, player.GetRaceInfo().GetCurLap());

		UipRaceResult result = (UipRaceResult)Page(typeof(UipRaceResult));
		Drive(() => result.IsVisible());
		Assert.Equal(rank, result.mRank.GetCurValue());
		// The reward of the host's place (all three places win one) and the gold it picked up,
		// each with the 5% more gold of the player's driver.
		int reward = ccd.mReward[rank - 1];
		int picked = host.GetMoney();
		Assert.Equal((uint)(reward + reward * 5 / 100 + picked + picked * 5 / 100), WalletManager.Instance().GetCurrMoney());
	}

	[Fact]
	public void AbortedMatchGoesBackToTheMainMenuAndOpensThePageItAskedFor()
	{
		TestGame.Start();
		StartCareerRace();
		UiPage inRace = Page(typeof(UipInRace));
		Drive(() => inRace.IsVisible());
		// Pause, then leave the race from the pause dialog.
		EngineHost.Tap(42, 42);
		EngineHost.RunFrames(3);
		Assert.Equal(0f, Time.timeScale);
		EngineHost.Tap(470, 455);
		EngineHost.RunFrames(4);

		Assert.Equal(GameCtrlManager.MAIN_MENU_LEVEL, Application.loadedLevelName);
		Assert.Equal(EGameCtrlMode.NotPlaying, Singleton<GameCtrlManager>.Instance().GetCurMode());
		Assert.Empty(Singleton<PlayerManager>.Instance().GetAllPlayerArray());
		Assert.Null(Singleton<LevelManager>.Instance().GetCurrentLevel());
		Assert.True(Page(typeof(UipRaceReady)).IsVisible());
		Assert.Equal(string.Empty, Singleton<GameCtrlManager>.Instance().GetDataMainMenu().GetOpenPage());
		Assert.Equal(1f, Time.timeScale);
	}
}
