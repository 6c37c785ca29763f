using System;
using System.Linq;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The online jobs from the program's start, against the server stand-in as the host starts it:
/// a returning player (first run done, car 12001 bought, one chest won) goes through the menus.
/// </summary>
public class JobsOnlineTests : IDisposable
{
	private readonly string mDataPath;

	private readonly GameServer mServer = new GameServer();

	private bool mTapped;

	public JobsOnlineTests()
	{
		mDataPath = TestGame.Begin();
		// On the port of the client's setting (config/Server/Server.csv), as the host starts it.
		mServer.Start(IPManager.Instance().GetDirHostPort());
		// What a returning player's saved settings hold.
		PlayerPrefs.SetInt("PlayerInfoManager_IsFirstInGame", 0);
		PlayerPrefs.SetString("GarageManager_Buy_Car_List", "12001");
		PlayerPrefs.SetInt("GarageManager_Own_Car_Count", 1);
		PlayerPrefs.SetInt("Wallet_Count", 250000);
		PlayerPrefs.SetInt("ChestCount", 1);
		PlayerPrefs.Save();
	}

	public void Dispose()
	{
		Singleton<NetworkManager>.Instance().CloseAllSocket();
		mServer.Stop();
		NetworkManager.SetGSAddr(string.Empty);
		TestGame.End(mDataPath);
	}

	private static UiPage Page(Type type)
	{
		return Singleton<UiManager>.Instance().GetUiPage(type);
	}

	private static bool Shows(string text)
	{
		return EngineHost.Draws.Any(d => d.Text == text);
	}

	// Frames until the condition holds, the server's replies coming in on its threads meanwhile.
	private static void Wait(Func<bool> until)
	{
		for (int i = 0; i < 600 && !until(); i++)
		{
			EngineHost.RunFrames(1);
			Thread.Sleep(2);
		}
		if (!until()) foreach (DrawCall d in EngineHost.Draws) Console.WriteLine(d);
		Assert.True(until());
	}

	// A page comes up; its show animation (a fifth of a second) ends before it is tapped.
	private static void Shown(Type page)
	{
		Wait(() => Page(page).IsVisible());
		Settle();
	}

	// The server's reply is in (its loading block gone) and the pages' animations have ended.
	private static void Settle()
	{
		Wait(() => !Page(typeof(UipSystemBlock)).IsVisible());
		EngineHost.RunFrames(20);
	}

	private static void Tap(float x, float y)
	{
		EngineHost.Tap(x, y);
		EngineHost.RunFrames(3);
	}

	// From the first main page to the home page; the day's sign-in and the spring bag offer that
	// greet a returning player are closed. Online, the start has the game host's switches, and its
	// notice, which opened by itself under the offer, is closed.
	private void StartToHome(bool online = true)
	{
		TestGame.Start();
		if (online)
			Wait(() => CheatManager.Instance().OpenRankMatch() && CheatManager.Instance().GetSMString() == mServer.ServiceCode);
		Tap(600, 530);
		Shown(typeof(UipDaySignIn));
		Tap(600, 580);
		Wait(() => Page(typeof(UipNewYearGiftBag)).IsVisible());
		Tap(710, 490);
		Wait(() => !Page(typeof(UipNewYearGiftBag)).IsVisible());
		Assert.Equal(online, Page(typeof(UipPromotePage)).IsVisible() && Shows(mServer.NoticeContent));
		if (online)
		{
			Settle();
			Tap(710, 505);
			Wait(() => !Page(typeof(UipPromotePage)).IsVisible());
		}
		Assert.True(Page(typeof(UipHome)).IsVisible());
	}

	// The player's finger keeps the host's car on the road: a touch on the side it must turn to.
	private void Drive(Func<bool> until)
	{
		for (int i = 0; i < 12000 && !until(); i++)
		{
			HostPlayer host = Singleton<PlayerManager>.Instance().GetHostPlayer();
			float steer = host != null ? host.GetPlayerCraft().GetCarAi().GetPathSteer() : 0;
			mTapped = !mTapped && Math.Abs(steer) > 0.05f;
			if (mTapped)
				EngineHost.Tap(steer > 0 ? 900 : 300, 400);
			EngineHost.RunFrames(1);
		}
	}

	// Home's stations button, then the rank match's tips that greet the first visit are closed.
	private static void HomeToStations()
	{
		Tap(730, 655);
		Shown(typeof(UipRankTips));
		Tap(600, 500);
		Wait(() => !Page(typeof(UipRankTips)).IsVisible());
	}

	[Fact]
	public void RankRaceUploadsItsScoreThenTheRankListShowsItAndTheWinnerListTheWinners()
	{
		GravityManager.Instance().SetGravity(false);
		StartToHome();
		HomeToStations();
		// Battle: the mobile-number dialog is skipped, and the race-ready page starts the race.
		Tap(1040, 645);
		Shown(typeof(UipRecordUserInfo));
		Tap(750, 520);
		Shown(typeof(UipRaceReady));
		Tap(1020, 645);
		Wait(() => Singleton<GameCtrlManager>.Instance().GetCurGameCtrl() is GCRank);
		Assert.IsType<GCRank>(Singleton<GameCtrlManager>.Instance().GetCurGameCtrl());
		UiPage result = Page(typeof(UipRankResult));
		Drive(() => result.IsVisible());
		uint score = PlayerRankerManager.Instance().GetCurScore();
		Assert.True(score > 0);

		// Upload, confirmed in the dialog; the server keeps the score and ranks the player.
		EngineHost.RunFrames(20);
		Tap(400, 555);
		Shown(typeof(UipSystemDialog));
		Tap(470, 455);
		Wait(() => PlayerRankerManager.Instance().GetBestScore() == score);
		Wait(() => PlayerRankerManager.Instance().GetRankingList() != null && PlayerRankerManager.Instance().GetRankingList().GetRanking().Length > 0);

		// Back to the menu, then the stations' rank list.
		Settle();
		Tap(600, 655);
		Wait(() => Application.loadedLevelName == GameCtrlManager.MAIN_MENU_LEVEL && Page(typeof(UipRaceReady)).IsVisible());
		// The achievement the owned car finished is told there: its notice and the achievements
		// page are closed.
		Shown(typeof(UipMissionFinished));
		Tap(600, 430);
		Settle();
		Tap(1010, 100);
		Settle();
		Tap(70, 35);
		Shown(typeof(UipStations));
		Assert.False(Page(typeof(UipRaceReady)).IsVisible());
		Settle();
		Tap(760, 645);
		Wait(() => Page(typeof(UipRankList)).IsVisible() && Shows(score.ToString()));
		string name = PlayerRankerManager.Instance().GetPlayerName();
		Assert.True(Shows(name));
		Assert.Equal("1", ((UipRankList)Page(typeof(UipRankList))).mMyRankLabel.GetText());

		// The winner list from the stations' second row: the leader wins the first award.
		Tap(70, 35);
		Shown(typeof(UipStations));
		Tap(300, 340);
		Shown(typeof(UipWinnerList));
		Assert.True(Shows("Rank match: the leaders win."));
		Assert.True(Shows(name));
		Assert.True(Shows(mServer.WinnerAwards[0]));
	}

	[Fact]
	public void RaidFromTheHomePageShowsTheServersRaid()
	{
		StartToHome();
		Tap(530, 660);
		Shown(typeof(UipRaid));
		Wait(() => Shows("Falcon"));
		// The server's first raid: map 1001 (Harbor) in car 12001, its countdown running.
		Assert.Equal(mServer.Raids[0].MapId, RaidManager.Instance().GetMapId());
		Assert.True(Shows("Harbor"));
		Assert.Contains(EngineHost.Draws, d => d.Texture == "Map/Map1001");
		Assert.Contains(EngineHost.Draws, d => d.Text != null && d.Text.StartsWith("09:5"));
	}

	[Fact]
	public void NoticeAndRaidWithTheServerDownSayTheyCouldNotReachIt()
	{
		mServer.Stop();
		StartToHome(false);
		Tap(190, 520);
		Shown(typeof(UipPromotePage));
		Assert.True(Shows("Could not reach the server. Try again later."));
		Tap(710, 505);
		Wait(() => !Page(typeof(UipPromotePage)).IsVisible());
		Tap(530, 660);
		Wait(() => Shows("Could not reach the server."));
	}

	[Fact]
	public void ChestFromTheHomePageShowsItsInfoAndOpensOnePaidFromTheCoins()
	{
		// The server's chests hold one prize: 10 gems.
		mServer.Prizes = new[] { mServer.Prizes[1] };
		StartToHome();
		Tap(1110, 150);
		Wait(() => Page(typeof(UipChest)).IsVisible());
		Assert.True(Shows("A chest costs 20000 gold and holds one of: " + mServer.Prizes[0].Desc + "."));

		uint coins = WalletManager.Instance().GetCurrMoney();
		Tap(450, 500);
		Wait(() => Page(typeof(UipOpenChest)).IsVisible());
		Assert.True(Shows("You got 10 gems. Open another?"));
		Assert.Equal(coins - mServer.ChestCost, WalletManager.Instance().GetCurrMoney());
		Assert.Equal(0u, PlayerInfoManager.Instance().GetChestCount());
	}
}
