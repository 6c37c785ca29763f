using System.Linq;
using System.Reflection;
using GameServerStandIn;
using Xunit;

/// <summary>
/// The rank match and the lottery chest against the server stand-in.
/// </summary>
public partial class OnlineTests
{
	partial void ResetManagers()
	{
		foreach (System.Type type in new[] { typeof(PlayerRankerManager), typeof(ChestManager) })
		{
			type.GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
	}

	[Fact]
	public void UploadedScore_ComesBackRankedInTheTopList_AndAsThePlayersRank()
	{
		StartServer();
		mServer.Players["other"] = new GameServer.Player { Name = "Ace", BestScore = 9000 };
		PlayerRankerManager ranker = PlayerRankerManager.Instance();

		ranker.SetCurScore(5000);
		ranker.UploadScore();
		Pump(() => ranker.GetPlayerRank() != 0);

		Assert.Equal(2u, ranker.GetPlayerRank());
		Assert.Equal(5000u, ranker.GetBestScore());
		Assert.Equal(new uint[] { 9000, 5000 }, ranker.GetRankingList().GetRanking().Select(r => r.GetScore()));
		Assert.Equal(mServer.RankRaceTime, (uint)ranker.GetMaxRaceTime());
	}

	[Fact]
	public void WinnerList_IsTheServersLeaders_WithTheirAwards()
	{
		StartServer();
		mServer.Players["a"] = new GameServer.Player { Name = "Ace", Mobile = "13800000001", BestScore = 9000, ScoreOrder = 1 };
		mServer.Players["b"] = new GameServer.Player { Name = "Bee", Mobile = "13800000002", BestScore = 7000, ScoreOrder = 2 };

		PlayerRankerManager.Instance().RequestWinnerList();
		Pump(() => PlayerRankerManager.Instance().GetWinnerList() != null);

		WinnerInfo[] winners = PlayerRankerManager.Instance().GetWinnerList().GetWinnerList();
		Assert.Equal(new[] { "Ace", "Bee" }, winners.Select(w => w.GetWinnerName()));
		Assert.Equal(new uint[] { 1, 2 }, winners.Select(w => w.GetRanking()));
		Assert.Equal(mServer.WinnerAwards.Take(2), winners.Select(w => w.GetWinnerAward()));
	}

	[Fact]
	public void LotteryChest_ShowsTheServersInfo_ThenOpensOnePaidFromTheCoins()
	{
		StartServer();
		mServer.Prizes = new[] { new GameServer.Prize { ItemType = 10005, Count = 3000, Desc = "3000 gold", Weight = 1 } };
		PlayerRankerManager.Instance().SetIMSICode("460001234567890");
		UipChest chest = (UipChest)Singleton<UiManager>.Instance().GetUiPage(typeof(UipChest));
		UipOpenChest opened = (UipOpenChest)Singleton<UiManager>.Instance().GetUiPage(typeof(UipOpenChest));

		ChestManager.Instance().ShowChestPage();
		Pump(() => chest.IsVisible());
		Assert.Contains("3000 gold", chest.mInfo.GetText());

		PlayerInfoManager.Instance().ChestAddition(1);
		uint chests = PlayerInfoManager.Instance().GetChestCount();
		WalletManager.Instance().MoneyAddition(25000 - (int)WalletManager.Instance().GetCurrMoney());
		ChestManager.Instance().OpenChest();
		Pump(() => opened.IsVisible());

		Assert.Equal(25000u - mServer.ChestCost + 3000u, WalletManager.Instance().GetCurrMoney());
		Assert.Equal(chests - 1, PlayerInfoManager.Instance().GetChestCount());
		Assert.Equal(1u, ChestManager.Instance().GetOpenChestTimes());
		Assert.Contains("3000 gold", opened.mText.GetText());
	}
}
