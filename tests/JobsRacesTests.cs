using System;
using System.Linq;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

// The races, each from the program's start as a player runs them: the menus' buttons, race-ready,
// the countdown, the race steered by a finger on the screen's halves, the result page and back.
public class JobsRacesTests : IDisposable
{
	private readonly string mDataPath;
	private GameServer mServer;
	private bool mHeld;

	public JobsRacesTests()
	{
		mDataPath = TestGame.Begin();
	}

	public void Dispose()
	{
		if (mServer != null)
		{
			Singleton<NetworkManager>.Instance().CloseAllSocket();
			mServer.Stop();
			NetworkManager.SetGSAddr(string.Empty);
		}
		TestGame.End(mDataPath);
	}

	// The server stand-in on the port of the client's setting, as the host starts it, with its raid
	// open at once and no notice to open over the home page.
	private void StartServer()
	{
		mServer = new GameServer();
		mServer.RaidWaitSeconds = 0;
		mServer.NoticeContent = string.Empty;
		mServer.Start(IPManager.Instance().GetDirHostPort());
	}

	// Frames until the condition holds, the server's replies coming in on its threads meanwhile.
	private static void Wait(Func<bool> until)
	{
		for (int i = 0; i < 300 && !until(); i++)
		{
			EngineHost.RunFrames(1);
			Thread.Sleep(2);
		}
		Assert.True(until());
	}

	private static void Tap(float x, float y, int frames = 20)
	{
		EngineHost.Tap(x, y);
		EngineHost.RunFrames(frames);
	}

	private static bool Says(string text)
	{
		return EngineHost.Draws.Any(d => d.Text == text);
	}

	private static UiPage Page(Type type)
	{
		return Singleton<UiManager>.Instance().GetUiPage(type);
	}

	// In the race: tilt steering off with the race page's switch (it lasts), then a finger on
	// the half of the screen the road turns to, or the track's chest while it lies ahead, until
	// the result page shows; its rank is a place.
	private void RaceToResult(Type resultPage, int maxFrames)
	{
		UiPage inRace = Page(typeof(UipInRace));
		for (int i = 0; i < 600 && !inRace.IsVisible(); i++)
			EngineHost.RunFrames(1);
		if (GravityManager.Instance().GetGravity())
			Tap(42, 672, 2);
		Assert.False(GravityManager.Instance().GetGravity());
		GameObject chest = GameObject.Find("BaoXiang(Clone)");
		UiPage result = Page(resultPage);
		for (int i = 0; i < maxFrames && !result.IsVisible(); i++)
		{
			HostPlayer host = Singleton<PlayerManager>.Instance().GetHostPlayer();
			float steer = host != null ? host.GetPlayerCraft().GetCarAi().GetPathSteer() : 0;
			Vector3 ahead = host != null && chest.activeSelf ? host.GetPlayerCraft().GetNative().InverseTransformPoint(chest.transform.position) : Vector3.zero;
			if (ahead.z > 2 && ahead.z < 80)
				steer = ahead.x / ahead.z;
			mHeld = !mHeld && Math.Abs(steer) > 0.05f;
			if (mHeld)
				EngineHost.Tap(steer > 0 ? 900 : 300, 400);
			EngineHost.RunFrames(1);
		}
		Assert.True(result.IsVisible());
		EngineHost.RunFrames(60);
		int players = Singleton<PlayerManager>.Instance().GetAllPlayerArray().Length;
		Assert.InRange(Singleton<PlayerRankManager>.Instance().GetHostPlayerRank(), 1, players);
	}

	// Taps the centre of what the last frame drew with that texture.
	private static void TapOn(string texture, int frames = 20)
	{
		Rect r = EngineHost.Draws.Last(d => d.Texture == texture).Rect;
		Tap(r.x + r.width / 2, r.y + r.height / 2, frames);
	}

	// A returning player, past the first run's tutorial (the career test's) and with its gift:
	// the start page, the day's sign-in, the spring bag offer closed, a car bought and selected
	// in the garage, the car bag offer closed.
	private static void StartAsReturningPlayer()
	{
		TestGame.Start();
		PlayerInfoManager.Instance().PresentInitGift();
		PlayerInfoManager.Instance().SetIsFirstInGame(false, true);
		TapOn("UI/UipFirstMain/mStartBtn", 30);
		TapOn("UI/UipDaySignIn/mSignIn");
		TapOn("UI/UipNewYearGiftBag/mCloseBtn");
		TapOn("UI/UipHome/mGarageBtn");
		TapOn("UI/UipCarShop/mBuyBtn");
		TapOn("UI/UipBuyItems/mOK");
		TapOn("UI/UipCarShop/mSelectBtn");
		TapOn("UI/UipBuyNewCar/mCloseBtn");
		Assert.True(GarageManager.Instance().IsSelectedCarBuy());
		Assert.True(Page(typeof(UipHome)).IsVisible());
	}

	// The result page's main menu button: the menu level and its control come back.
	private static void BackToTheMenu(float x, float y)
	{
		Tap(x, y, 10);
		Assert.Equal(GameCtrlManager.MAIN_MENU_LEVEL, Application.loadedLevelName);
		Assert.IsType<GCStandaloneMain>(Singleton<GameCtrlManager>.Instance().GetCurGameCtrl());
		Assert.Equal(EGameCtrlMode.NotPlaying, Singleton<GameCtrlManager>.Instance().GetCurMode());
	}

	// Coins on the road ahead of the host's car, which takes them as it drives on.
	private static void LayCoinsAhead(int count)
	{
		Transform car = Singleton<PlayerManager>.Instance().GetHostPlayer().GetPlayerCraft().GetNative();
		for (int i = 0; i < count; i++)
			ObjectLoader.LoadGameObject("Effect/Prop/Coin/Money").transform.position = car.position + car.forward * (2 + i);
	}

	// The result pays the coins that the host picked up with their gold bonus (Gin's skill)
	// added once.
	private static void AssertPaidTheCoinsAndTheirBonusOnce(uint before)
	{
		int coins = Singleton<PlayerManager>.Instance().GetHostPlayer().GetMoney();
		int bonus = PrivilegeManager.Instance().CalculateRaceReward(EAdditionReward.AR_GoldCoin, coins) - coins
			+ (int)(coins * CharacterManager.Instance().GetCurCharacterSkillRatio(ESkillType.ST_GoldAdd));
		Assert.True(bonus > 0);
		Assert.Equal(before + (uint)(coins + bonus), WalletManager.Instance().GetCurrMoney());
	}

	// The first run's tutorial leads from the home page through the car shop to the first
	// career stage: its talks are tapped away and the masked buttons pressed.
	[Fact]
	public void CareerStageFromTheTutorialRunsToItsResultAndBackToTheMenu()
	{
		TestGame.Start();
		Tap(600, 530, 30);
		Assert.True(Says("Tap the garage to see your cars."));
		Tap(600, 600);
		Tap(130, 660);			// the garage
		Tap(600, 600);
		Tap(1000, 640);			// buy
		Tap(600, 600);
		Tap(1000, 640);			// select
		Tap(600, 600);
		Tap(1080, 460);			// career
		Assert.True(Page(typeof(UipStroy)).IsVisible());
		Tap(600, 600);
		Tap(380, 360);			// the first story level, its talk
		Tap(600, 300);
		Tap(600, 300);
		Assert.True(Page(typeof(UipSubCareer)).IsVisible());
		Tap(260, 350);			// the first stage
		Assert.True(Page(typeof(UipRaceReady)).IsVisible());
		Tap(600, 600);
		Tap(600, 600);
		Tap(1020, 645, 5);		// start
		Assert.Equal("Race", Application.loadedLevelName);
		Assert.IsType<GCNormalSpeed>(Singleton<GameCtrlManager>.Instance().GetCurGameCtrl());
		Assert.False(PlayerInfoManager.Instance().GetIsFirstInGame());

		RaceToResult(typeof(UipRaceResult), 8000);
		Assert.True(Singleton<PlayerManager>.Instance().GetHostPlayer().GetRaceInfo().IsFinish());
		// Next: race-ready on the next stage, under the finished achievement's and task's notices;
		// back from it, the stage page made again shows the level's stages and starts the open one.
		TapOn("UI/UipRaceResult/mBtnNext", 60);
		TapOn("UI/UipMissionFinished/mOK");
		TapOn("UI/UipAchievement/mCloseBtn");
		TapOn("UI/UipMissionFinished/mOK");
		TapOn("UI/UipTask/mCloseBtn");
		TapOn("UI/UipTopBar/mGoBackBtn");
		Assert.True(Page(typeof(UipSubCareer)).IsVisible());
		Assert.True(Says("1-Canyon"));
		Assert.Single(EngineHost.Draws, d => d.Texture != null && d.Texture.StartsWith("UI/UipSubCareer/mLock"));
		Tap(600, 350);
		Assert.True(Page(typeof(UipRaceReady)).IsVisible());
		Assert.Equal("1-Canyon", Singleton<RaceReadyManager>.Instance().GetChanllengeData().ccd.mMapName);
	}

	// The home page's free-mode button opens the free match page on its speed maps; its
	// challenge button starts the first one.
	[Fact]
	public void FreeMatchRunsToItsResultAndBackToTheMenu()
	{
		StartAsReturningPlayer();
		Tap(930, 660);			// free mode
		uint wallet = WalletManager.Instance().GetCurrMoney();
		Assert.True(Page(typeof(UipFreeMatch)).IsVisible());
		Assert.True(Says("Q-Harbor"));
		Tap(1020, 645, 5);		// challenge
		Assert.Equal("Race", Application.loadedLevelName);
		Assert.IsType<GCNormalSpeed>(Singleton<GameCtrlManager>.Instance().GetCurGameCtrl());
		// The map's director (Day) dresses the scene; its track is long enough for coins and a
		// boost zone.
		Assert.Equal("SkyBox/Day", RenderSettings.skybox.name);
		Assert.True(RenderSettings.fog);
		Assert.NotNull(GameObject.Find("DanQiGuan(Clone)").GetComponent<ZoneObjectBehaviour>());
		Assert.NotNull(GameObject.Find("Money(Clone)"));
		// Tilt steering switched off in the race: the screen steering page leaves the race's
		// buttons free, and the shield button uses a shield.
		EngineHost.RunFrames(400);
		Tap(42, 672, 2);
		int shields = PlayerInfoManager.Instance().GetPropCount((int)PropType.E_PROPTYPE_SHIELD);
		TapOn("UI/UipInRace/mShieldBtn", 2);
		Assert.Equal(shields - 1, PlayerInfoManager.Instance().GetPropCount((int)PropType.E_PROPTYPE_SHIELD));
		LayCoinsAhead(4);

		RaceToResult(typeof(UipRaceResult), 8000);
		Assert.True(Singleton<PlayerManager>.Instance().GetHostPlayer().GetRaceInfo().IsFinish());
		AssertPaidTheCoinsAndTheirBonusOnce(wallet);
		BackToTheMenu(600, 655);
		Assert.True(Page(typeof(UipFreeMatch)).IsVisible());
	}

	// The home page's free mode, the free match page's mode button at that height, its challenge;
	// gives the coins that the wallet held before the race.
	private static uint FreeModeChallenge(float y)
	{
		StartAsReturningPlayer();
		uint wallet = WalletManager.Instance().GetCurrMoney();
		Tap(930, 660);
		Tap(110, y);
		Tap(1020, 645, 5);
		return wallet;
	}

	// The free match page's eliminate button: the last car of each lap drops out. The result
	// page's share pays the day's first share only.
	[Fact]
	public void EliminateMatchRunsToItsResultWhoseSharePaysOnceADay()
	{
		uint wallet = FreeModeChallenge(350);	// eliminate
		Assert.IsType<GCEliminate>(Singleton<GameCtrlManager>.Instance().GetCurGameCtrl());
		LayCoinsAhead(4);
		RaceToResult(typeof(UipRaceResult), 12000);
		AssertPaidTheCoinsAndTheirBonusOnce(wallet);
		// The record (the first eliminate map) keeps the time the race ran.
		float raceTime = Singleton<PlayerManager>.Instance().GetHostPlayer().GetRaceInfo().GetTotalFinishTime();
		Assert.InRange(QuickMatchManager.Instance().GetBestTime(3, 0), raceTime - 0.1f, raceTime + 0.1f);
		uint coins = WalletManager.Instance().GetCurrMoney();
		TapOn("UI/UipRaceResult/mBtnShare");
		Assert.True(Says("Shared: 100000 gold."));
		TapOn("UI/UipRaceResult/mBtnShare");
		Assert.True(Says("Already shared today."));
		Assert.Equal(coins + 100000, WalletManager.Instance().GetCurrMoney());
		BackToTheMenu(600, 655);
	}

	// The free match page's survival button.
	[Fact]
	public void SurvivalMatchRunsToItsResult()
	{
		uint wallet = FreeModeChallenge(480);	// survival
		Assert.IsType<GCSurvival>(Singleton<GameCtrlManager>.Instance().GetCurGameCtrl());
		LayCoinsAhead(4);
		RaceToResult(typeof(UipRaceResult), 12000);
		AssertPaidTheCoinsAndTheirBonusOnce(wallet);
		BackToTheMenu(600, 655);
	}

	// A survival race not steered runs out of time: no star, and the next map stays locked.
	[Fact]
	public void SurvivalMatchRunOutOfTimeWinsNothing()
	{
		FreeModeChallenge(480);	// survival
		UiPage result = Page(typeof(UipRaceResult));
		for (int i = 0; i < 12000 && !result.IsVisible(); i++)
			EngineHost.RunFrames(1);
		Assert.False(Singleton<PlayerManager>.Instance().GetHostPlayer().GetRaceInfo().IsFinish());
		Assert.Equal(0, QuickMatchManager.Instance().GetStarCount(2, 0));
		Assert.True(QuickMatchManager.Instance().GetCareerChildIsLock(2, 1));
	}

	// An eliminate race not steered ends at the first check with the host last of three, a
	// podium place of one star; the places stay as they were when the race ended, also once the
	// host's car, driven on, has passed the stopped cars.
	[Fact]
	public void EliminateMatchEndedBehindKeepsItsPlace()
	{
		FreeModeChallenge(350);	// eliminate
		UipRaceResult result = (UipRaceResult)Page(typeof(UipRaceResult));
		for (int i = 0; i < 12000 && !result.IsVisible(); i++)
			EngineHost.RunFrames(1);
		Assert.Equal(3, result.mRank.GetCurValue());
		Assert.Equal(1, QuickMatchManager.Instance().GetStarCount(3, 0));
		HostPlayer host = Singleton<PlayerManager>.Instance().GetHostPlayer();
		Player[] players = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		Predicate<Player> ahead = p => p.GetRaceInfo().mRunDistance > host.GetRaceInfo().mRunDistance;
		for (int i = 0; i < 9000 && Array.Exists(players, ahead); i++)
			EngineHost.RunFrames(1);
		Assert.DoesNotContain(players, ahead);
		Assert.Equal(3, Singleton<PlayerRankManager>.Instance().GetHostPlayerRank());
	}

	// The home page's raid button: the server's raid, open, is run in gold mode from race-ready
	// once the server answers the start; its result page goes back to the raid page.
	[Fact]
	public void GoldMatchFromTheRaidRunsToItsResult()
	{
		StartServer();
		StartAsReturningPlayer();
		TapOn("UI/UipHome/mRaidBtn");
		Wait(() => Says("Falcon") && Says("00:00:00"));
		EngineHost.RunFrames(20);
		TapOn("UI/UipRaid/mGoOnBtn");
		Assert.True(Page(typeof(UipRaceReady)).IsVisible());
		TapOn("UI/UipRaceReady/mGoOnBtn", 5);
		Wait(() => Singleton<GameCtrlManager>.Instance().GetCurGameCtrl() is GCGoldMode);
		RaceToResult(typeof(UipGoldResult), 6000);
		Assert.True(Says("01:00:00"));
		// The chest on the track, driven through, counts on the result.
		Assert.Equal(1, Singleton<PlayerManager>.Instance().GetHostPlayer().GetChest());
		BackToTheMenu(600, 655);
		Assert.True(Page(typeof(UipRaid)).IsVisible());
	}
}
