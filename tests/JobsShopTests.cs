using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The shop's jobs from the program's start, as a returning player (first-run tutorial done) taps
// through the pages.
public class JobsShopTests : IDisposable
{
	private readonly string mDataPath;

	public JobsShopTests()
	{
		mDataPath = TestGame.Begin();
	}

	public void Dispose()
	{
		TestGame.End(mDataPath);
	}

	// The saved data of a player past the tutorial with that many coins; the game starts, the
	// first main page opens the day's sign-in (10000 coins more), then the home page, and the
	// offer that it pops up is closed.
	private static void StartReturning(int coins)
	{
		PlayerPrefs.SetInt("PlayerInfoManager_IsFirstInGame", 0);
		PlayerPrefs.SetInt("Wallet_Count", coins);
		TestGame.Start();
		EngineHost.RunFrames(50);
		TapOn("UI/UipFirstMain/mStartBtn");
		TapOn("UI/UipDaySignIn/mSignIn");
		TapOn("UI/UipNewYearGiftBag/mCloseBtn");
	}

	private static void Tap(float x, float y)
	{
		EngineHost.Tap(x, y);
		EngineHost.RunFrames(90);
	}

	// Taps the centre of what the last frame drew with that texture.
	private static void TapOn(string texture)
	{
		Rect r = EngineHost.Draws.Last(d => d.Texture == texture).Rect;
		Tap(r.x + r.width / 2, r.y + r.height / 2);
	}

	private static bool Shows(string text)
	{
		return EngineHost.Draws.Any(d => d.Text == text);
	}

	// The top bar's coin and gem counts.
	private static string TopBar(float x)
	{
		return EngineHost.Draws.Single(d => d.Kind == "label" && d.Rect.x == x && d.Rect.y == 15).Text;
	}

	private static void BuyFirstCar()
	{
		TapOn("UI/UipHome/mGarageBtn");
		TapOn("UI/UipCarShop/mBuyBtn");
		TapOn("UI/UipBuyItems/mOK");
	}

	[Fact]
	public void CarShopBuysACarAndUpgradesIt()
	{
		StartReturning(290000);
		BuyFirstCar();
		Assert.Equal(1, GarageManager.Instance().GetOwnCarCount());
		Assert.Equal("150000", TopBar(610));
		Assert.Equal("1", TopBar(410));

		TapOn("UI/UipCarShop/mMaxSpeedUpgradeBtn");
		Assert.True(Shows("Upgrade done."));
		Assert.Equal(130000u, WalletManager.Instance().GetCurrMoney());
		Assert.Equal("130000", TopBar(610));
		// Top speed 180 -> 190, and the next level costs 40000.
		Assert.True(Shows("190") && Shows("40000"));
	}

	[Fact]
	public void CharacterBoughtOrOwnedBecomesTheOneInUse()
	{
		StartReturning(290000);
		TapOn("UI/UipHome/mDriverBtn");
		TapOn("UI/UipCharacter/mNextBtn");
		Assert.True(Shows("Lize"));
		TapOn("UI/UipCharacter/mBuyCharacterBtn");
		Assert.Equal("Lize", CharacterManager.Instance().GetCurCharacter().GetCharacterName());
		Assert.Equal("250000", TopBar(610));

		TapOn("UI/UipCharacter/mPrevBtn");
		TapOn("UI/UipCharacter/mSelectBtn");
		Assert.Equal("Gin", CharacterManager.Instance().GetCurCharacter().GetCharacterName());
		Assert.Contains(EngineHost.Draws, d => d.Texture == "UI/UipCharacter/mCurCharacterFlag");
	}

	// Two drivers that list the same skill keep each their own level of it when the saved levels load.
	[Fact]
	public void DriversThatListTheSameSkillKeepTheirOwnLevelOfIt()
	{
		string cfg = Path.Combine(AppContext.BaseDirectory, "Resources", "config", "CharacterSys", "Characters.xml");
		string shipped = File.ReadAllText(cfg);
		File.WriteAllText(cfg, shipped.Replace("<SkillList>2</SkillList>", "<SkillList>1</SkillList>"));
		try
		{
			PlayerSettingsManager.Instance().SetByteArray("CharacterData", System.Text.Encoding.Default.GetBytes("1,2,3|2,1,1"));
			StartReturning(0);
			// Gold +15% at Gin's level 3, +5% at Lize's level 1.
			Assert.Equal(0.15f, CharacterManager.Instance().GetCharacter(1).GetCurSkillRatio(ESkillType.ST_GoldAdd), 3);
			Assert.Equal(0.05f, CharacterManager.Instance().GetCharacter(2).GetCurSkillRatio(ESkillType.ST_GoldAdd), 3);
		}
		finally
		{
			File.WriteAllText(cfg, shipped);
		}
	}

	[Fact]
	public void TaskAndAchievementRewardsAreClaimed()
	{
		// Buying a car spends 150000 (task "Big spender") and owns a car (achievement "First wheels").
		StartReturning(290000);
		BuyFirstCar();
		TapOn("UI/UipTopBar/mGoBackBtn");
		TapOn("UI/UipBuyNewCar/mCloseBtn");

		TapOn("UI/UipHome/mMissionBtn");
		TapOn("UI/UipTask/mAcceptBtn");
		Assert.Contains(EngineHost.Draws, d => d.Texture == "UI/UipTask/mAcceptedFlag");
		Assert.Equal("153000", TopBar(610));
		TapOn("UI/UipTask/mCloseBtn");

		TapOn("UI/UipHome/mAchievementBtn");
		TapOn("UI/UipMissionFinished/mOK");
		// Each row is drawn once.
		Assert.Single(EngineHost.Draws, d => d.Text == "First wheels (1/2)");
		// The first row's claim button.
		Tap(930, 205);
		Assert.True(Shows("Collector (2/2)"));
		Assert.Equal(163000u, WalletManager.Instance().GetCurrMoney());
	}

	[Fact]
	public void GemPurchaseAnswersUnpaid()
	{
		StartReturning(0);
		TapOn("UI/UipTopBar/mAddDiamondBtn");
		Assert.True(Shows("60 gems"));
		TapOn("Gem/Gem1");

		// The device answered the order unpaid: the game says so and adds nothing.
		Assert.True(Shows("The purchase was not paid."));
		Assert.False(Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase)).IsVisible());
		Assert.Equal(0u, WalletManager.Instance().GetCurrentGem());
		Assert.Equal("0", TopBar(850));
	}

	[Fact]
	public void RechargeTileShortOfGemsAsksToBuyGemsAndItsCancelLetsThePlayerGoOn()
	{
		StartReturning(0);
		TapOn("UI/UipTopBar/mAddMoneyBtn");
		Assert.True(Shows("100000 coins") && Shows("10 gems"));
		// The first tile (exchange 10002) with no gems: the purchase confirm page.
		Tap(310, 330);
		Assert.True(Shows("Not enough gems."));
		TapOn("UI/UipPurchaseConfirm/mCancel");
		Assert.False(Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchaseConfirm)).IsVisible());
		TapOn("UI/UipTopBar/mAddMoneyBtn");
		Assert.True(Singleton<UiManager>.Instance().GetUiPage(typeof(UipRecharge)).IsVisible());
	}
}
