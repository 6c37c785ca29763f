/*
 * Plays the meta game through its menus: buying a car with too few coins, upgrading a car
 * attribute past its top level, and finishing and accepting a task. The constructor starts the
 * managers in game order and adds a UiHost, so every EngineHost frame updates and draws the pages.
 * ShowPage and Tap then run frames, so a shown page or a tap has been handled before the asserts.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MetaGameTests : IDisposable
{
	private readonly string mDataPath;

	public MetaGameTests()
	{
		mDataPath = TestGame.Begin();
		StartGame();
		// The tutorial of a first run is not what these tests are about.
		PlayerInfoManager.Instance().SetIsFirstInGame(false, true);
	}

	public void Dispose()
	{
		TestGame.End(mDataPath);
	}

	// The managers start as HotBloodRacing.Init starts them.
	private static void StartGame()
	{
		Singleton<UiManager>.Instance().Initialize();
		Singleton<ConfigManager>.Instance().Initialize();
		AchievementManager.Instance().Initialize();
		TaskManager.Instance().Initialize();
		GemCfgManager.Instance().Initialize();
		CharacterManager.Instance().Initialize();
		new GameObject("UiHost").AddComponent<UiHost>();
	}

	private static T ShowPage<T>() where T : UiPage
	{
		T page = (T)Singleton<UiManager>.Instance().GetUiPage(typeof(T));
		page.Show();
		EngineHost.RunFrames(2);
		return page;
	}

	private static void Tap(float x, float y)
	{
		EngineHost.Tap(x, y);
		EngineHost.RunFrames(3);
	}

	private static bool Drew(string text)
	{
		// True if any recorded draw call carries exactly this text.
		return EngineHost.Draws.Any(d => d.Text == text);
	}

	private static bool IsVisible<T>() where T : UiPage
	{
		return Singleton<UiManager>.Instance().GetUiPage(typeof(T)).IsVisible();
	}

	[Fact]
	public void CarShop_WithTooFewCoins_OffersGemsForTheShortfall_ThenBuys()
	{
		WalletManager.Instance().MoneyAddition(100000);
		WalletManager.Instance().GemAddition(8);
		ShowPage<UipCarShop>();

		// 50000 coins short: the exchange asks 5 gems for them, and the car is bought once they
		// are exchanged.
		Tap(1000, 640);
		Assert.False(IsVisible<UipBuyItems>());
		Assert.True(IsVisible<UipExchange>());
		Assert.True(Drew("5"));
		Tap(470, 455);

		// Coins end at 0 and gems at 8 − 5 = 3. The car took the 100000 held plus the 50000
		// exchanged, which works out to 10000 coins a gem.
		Assert.Equal(3u, WalletManager.Instance().GetCurrentGem());
		Assert.Equal(0u, WalletManager.Instance().GetCurrMoney());
		Assert.True(GarageManager.Instance().IsBuyCar(12001));
	}

	[Fact]
	public void CarShop_UpgradeAtTheTopLevel_CostsNothing()
	{
		// The car has to be owned before it can be upgraded.
		GarageManager.Instance().AddBuyCar(12001);
		WalletManager.Instance().MoneyAddition(100000);
		UipCarShop shop = ShowPage<UipCarShop>();
		shop.RequestUpgradeCarAttrLevel(12001, 1);
		shop.RequestUpgradeCarAttrLevel(12001, 1);
		Assert.Equal(3, GarageManager.Instance().GetAttrLevel(12001, 1));

		// Two upgrades bring attribute 1 to level 3 and take 60000 of the 100000 coins. This third
		// request, at the top level, leaves both the level and the remaining 40000 unchanged.
		shop.RequestUpgradeCarAttrLevel(12001, 1);

		Assert.Equal(3, GarageManager.Instance().GetAttrLevel(12001, 1));
		Assert.Equal(40000u, WalletManager.Instance().GetCurrMoney());
	}

	[Fact]
	public void Task_CountedThroughTheCollector_FinishesAtItsTotal_AndPaysItsReward()
	{
		Task join = TaskManager.Instance().GetTaskFromBag(2);
		Assert.Equal(ETaskState.State_Unlock, join.mState);

		// Task 2 stays unlocked after two joins of this data and finishes on the third, which
		// makes one task acceptable.
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 15, 1);
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 15, 1);
		Assert.Equal(ETaskState.State_Unlock, join.mState);
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 15, 1);

		Assert.Equal(ETaskState.State_Finish, join.mState);
		Assert.Equal(1u, TaskManager.Instance().GetCanAcceptCnt());
		// The finished task counts towards the "finish two tasks" task.
		Assert.Equal(1u, TaskManager.Instance().GetTaskFromBag(1).mFinishCnt);

		// Accepting pays the 2000-coin reward into the empty wallet and drops the acceptable count
		// back to 0.
		TaskManager.Instance().OnTaskAccepted(2);

		Assert.Equal(ETaskState.State_Accepted, join.mState);
		Assert.Equal(2000u, WalletManager.Instance().GetCurrMoney());
		Assert.Equal(0u, TaskManager.Instance().GetCanAcceptCnt());
	}
}
