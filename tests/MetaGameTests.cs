using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Runs the menu each frame as HotBloodRacing does: page animations, pages, purchases and tasks
// update, and the pages draw from OnGUI.
public class MetaGameHost : MonoBehaviour
{
	void Update()
	{
		Singleton<UiPageAnimationManager>.Instance().Update(Time.deltaTime);
		Singleton<UiManager>.Instance().Update(Time.deltaTime);
		SystemCaller.Instance().Update(Time.deltaTime);
		PurchaseManager.Instance().Update();
		TaskManager.Instance().Update(Time.deltaTime);
	}

	void OnGUI()
	{
		Singleton<UiManager>.Instance().OnGUI();
	}
}

public class MetaGameTests : IDisposable
{
	private readonly string mDataPath;

	public MetaGameTests()
	{
		mDataPath = Path.Combine(Path.GetTempPath(), "MetaGameTests_" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", mDataPath);
		StartGame();
		// The tutorial of a first run is not what these tests are about.
		PlayerInfoManager.Instance().SetIsFirstInGame(false, true);
	}

	public void Dispose()
	{
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		if (Directory.Exists(mDataPath))
			Directory.Delete(mDataPath, true);
	}

	// A fresh start: no object and no manager is left, so every manager reads the saved data again,
	// then the managers start as HotBloodRacing.Init starts them.
	private static void StartGame()
	{
		EngineHost.Reset();
		foreach (Type type in typeof(WalletManager).Assembly.GetTypes())
		{
			if (type.ContainsGenericParameters)
				continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (!field.IsLiteral && !field.IsInitOnly && field.FieldType == type)
					field.SetValue(null, null);
			}
			for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
			{
				if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(Singleton<>))
					baseType.GetField("mInstance_", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			}
		}
		Singleton<UiManager>.Instance().Initialize();
		Singleton<ConfigManager>.Instance().Initialize();
		AchievementManager.Instance().Initialize();
		TaskManager.Instance().Initialize();
		GemCfgManager.Instance().Initialize();
		CharacterManager.Instance().Initialize();
		new GameObject("MetaGameHost").AddComponent<MetaGameHost>();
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
		return EngineHost.Draws.Any(d => d.Text == text);
	}

	private static bool IsVisible<T>() where T : UiPage
	{
		return Singleton<UiManager>.Instance().GetUiPage(typeof(T)).IsVisible();
	}

	[Fact]
	public void CarShop_BuysTheCarWithEnoughCoins_AndItIsStillOwnedAfterARestart()
	{
		WalletManager.Instance().MoneyAddition(200000);
		ShowPage<UipCarShop>();

		// The buy button asks first; its OK buys the car shown, the Falcon at 150000.
		Tap(1000, 640);
		Assert.True(IsVisible<UipBuyItems>());
		Tap(470, 465);

		Assert.Equal(50000u, WalletManager.Instance().GetCurrMoney());
		Assert.True(GarageManager.Instance().IsBuyCar(12001));
		Assert.Equal(1, GarageManager.Instance().GetOwnCarCount());

		StartGame();
		Assert.True(GarageManager.Instance().IsBuyCar(12001));
		Assert.Equal(50000u, WalletManager.Instance().GetCurrMoney());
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

		Assert.Equal(3u, WalletManager.Instance().GetCurrentGem());
		Assert.Equal(0u, WalletManager.Instance().GetCurrMoney());
		Assert.True(GarageManager.Instance().IsBuyCar(12001));
	}

	[Fact]
	public void CarShop_UpgradesTopSpeed_ForItsLevelsPrice()
	{
		GarageManager.Instance().AddBuyCar(12001);
		WalletManager.Instance().MoneyAddition(30000);
		ShowPage<UipCarShop>();
		Assert.True(Drew("20000"));

		Tap(625, 470);

		Assert.Equal(2, GarageManager.Instance().GetAttrLevel(12001, 1));
		Assert.Equal(1, GarageManager.Instance().GetAttrLevel(12001, 2));
		Assert.Equal(10000u, WalletManager.Instance().GetCurrMoney());
		// The next level's price is shown.
		Assert.True(Drew("40000"));
	}

	[Fact]
	public void CarShop_UpgradeAtTheTopLevel_CostsNothing()
	{
		GarageManager.Instance().AddBuyCar(12001);
		WalletManager.Instance().MoneyAddition(100000);
		UipCarShop shop = ShowPage<UipCarShop>();
		shop.RequestUpgradeCarAttrLevel(12001, 1);
		shop.RequestUpgradeCarAttrLevel(12001, 1);
		Assert.Equal(3, GarageManager.Instance().GetAttrLevel(12001, 1));

		shop.RequestUpgradeCarAttrLevel(12001, 1);

		Assert.Equal(3, GarageManager.Instance().GetAttrLevel(12001, 1));
		Assert.Equal(40000u, WalletManager.Instance().GetCurrMoney());
	}

	[Fact]
	public void Character_IsBoughtWithCoins_AndBecomesTheOneInUse()
	{
		WalletManager.Instance().MoneyAddition(60000);
		ShowPage<UipCharacter>();

		// The second character is locked at 50000 coins: next, then buy.
		Tap(565, 385);
		Assert.True(Drew("Lize"));
		Tap(1000, 595);

		Assert.Equal(10000u, WalletManager.Instance().GetCurrMoney());
		Character lize = CharacterManager.Instance().GetCharacterByIndex(1);
		Assert.True(CharacterManager.Instance().IsOwnedCharacter(lize));
		Assert.Same(lize, CharacterManager.Instance().GetCurCharacter());
	}

	[Fact]
	public void Task_CountedThroughTheCollector_FinishesAtItsTotal_AndPaysItsReward()
	{
		Task join = TaskManager.Instance().GetTaskFromBag(2);
		Assert.Equal(ETaskState.State_Unlock, join.mState);

		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 15, 1);
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 15, 1);
		Assert.Equal(ETaskState.State_Unlock, join.mState);
		TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Match_Join, 15, 1);

		Assert.Equal(ETaskState.State_Finish, join.mState);
		Assert.Equal(1u, TaskManager.Instance().GetCanAcceptCnt());
		// The finished task counts towards the "finish two tasks" task.
		Assert.Equal(1u, TaskManager.Instance().GetTaskFromBag(1).mFinishCnt);

		TaskManager.Instance().OnTaskAccepted(2);

		Assert.Equal(ETaskState.State_Accepted, join.mState);
		Assert.Equal(2000u, WalletManager.Instance().GetCurrMoney());
		Assert.Equal(0u, TaskManager.Instance().GetCanAcceptCnt());
	}

	[Fact]
	public void Achievement_ReachedByOwningACar_IsClaimed_AndOpensTheNextOne()
	{
		GarageManager.Instance().AddBuyCar(12001);

		Assert.Equal(EAchvState.State_Finish, AchievementManager.Instance().GetAchivFromBag(1).mState);
		Assert.True(AchievementManager.Instance().CheckIFPopAchivUI());

		AchievementManager.Instance().OnAchieveAccepted(1);

		Assert.Equal(EAchvState.State_Accepted, AchievementManager.Instance().GetAchivFromBag(1).mState);
		Assert.Equal(10000u, WalletManager.Instance().GetCurrMoney());
		Achievement next = AchievementManager.Instance().GetAchivFromBag(2);
		Assert.Equal(EAchvState.State_Unlock, next.mState);
		Assert.Equal(1u, next.mFinishCnt);
	}

	[Fact]
	public void TopBar_ShowsTheWalletsValues_AndFollowsThem()
	{
		WalletManager.Instance().MoneyAddition(12345);
		WalletManager.Instance().GemAddition(67);
		ShowPage<UipTopBar>();
		EngineHost.RunFrames(90);

		Assert.True(Drew("12345"));
		Assert.True(Drew("67"));

		WalletManager.Instance().MoneyAddition(1000);
		EngineHost.RunFrames(90);
		Assert.True(Drew("13345"));
		Assert.False(Drew("12345"));
	}
}
