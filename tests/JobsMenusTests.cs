using System;
using UnityEngine;
using Xunit;

// The menus' jobs from the program's start, tapped as a player would on the pages' controls
// (rects of Resources/UI/*.json): the first main page, the settings, About and Help, the day's
// sign-in.
public class JobsMenusTests : IDisposable
{
	private readonly string mDataPath;

	public JobsMenusTests()
	{
		mDataPath = TestGame.Begin();
	}

	public void Dispose()
	{
		TestGame.End(mDataPath);
	}

	private static void Tap(float x, float y)
	{
		EngineHost.Tap(x, y);
		EngineHost.RunFrames(10);
	}

	private static bool Shows(string texture)
	{
		return EngineHost.Draws.Exists(d => d.Texture == texture);
	}

	private static UiPage Page(Type type)
	{
		return Singleton<UiManager>.Instance().GetUiPage(type);
	}

	private static void StartGame()
	{
		TestGame.Start();
		EngineHost.RunFrames(10);
	}

	// The player quits; the game starts again on the same saved data.
	private static void Restart()
	{
		Application.Quit();
		EngineHost.RunFrames(1);
		EngineHost.Reset();
		TestGame.ResetManagers();
		StartGame();
	}

	// The first run's tutorial as far as its car purchase, which saves the first run as done;
	// then the game starts again at the first main page.
	private static void FirstRunToTheTutorialPurchase()
	{
		StartGame();
		Tap(600, 530);		// start
		Tap(600, 360);		// the talk
		Tap(130, 660);		// the garage it points at
		Tap(600, 360);		// the talk
		Tap(1000, 640);		// buy
		Restart();
	}

	// Start, sign in if the day's page asks, close the gift bag that pops over home.
	private static void EnterMenu()
	{
		Tap(600, 530);
		if (Page(typeof(UipDaySignIn)).IsVisible())
			Tap(600, 580);
		Tap(710, 490);
		Assert.True(Page(typeof(UipHome)).IsVisible());
	}

	private static void OpenSetting()
	{
		Tap(1155, 35);
		Assert.True(Page(typeof(UipSetting)).IsVisible());
	}

	[Fact]
	public void StartShowsTheFirstMainPageAndItsButtonOpensTheMenu()
	{
		StartGame();
		Assert.True(Shows("UI/UipFirstMain/mStartBtn"));

		Tap(600, 530);
		Assert.False(Page(typeof(UipFirstMain)).IsVisible());
		Assert.True(Shows("UI/UipTopBar/mSettingBtn"));
		Assert.True(Shows("UI/UipHome/mGarageBtn"));
	}

	[Fact]
	public void SettingSwitchesChangedOnThePageLastAcrossARestart()
	{
		FirstRunToTheTutorialPurchase();
		EnterMenu();
		OpenSetting();
		Assert.True(Shows("UI/UipSetting/mSoundSettingCheck"));
		Tap(380, 250);		// sound
		Tap(820, 250);		// music
		Tap(380, 380);		// gravity steering
		Tap(820, 380);		// vibration
		Tap(1155, 35);		// the setting button again closes the page
		Assert.False(Page(typeof(UipSetting)).IsVisible());

		Restart();
		EnterMenu();
		OpenSetting();
		Assert.True(Shows("UI/UipSetting/mSoundSetting"));
		Assert.True(Shows("UI/UipSetting/mMusicSetting"));
		Assert.True(Shows("UI/UipSetting/mGravitySetting"));
		Assert.True(Shows("UI/UipSetting/mVibrateSetting"));
		Assert.False(PlayerSetting.GetSoundOn() || PlayerSetting.GetMusicOn() || PlayerSetting.GetVibrate());
		Assert.False(GravityManager.Instance().GetGravity());
	}

	[Fact]
	public void AboutAndHelpOpenFromTheSettingPageAndGoBack()
	{
		FirstRunToTheTutorialPurchase();
		EnterMenu();
		OpenSetting();

		Tap(380, 510);
		Assert.True(Shows("UI/UipAbout/mBack"));
		Tap(120, 660);
		Assert.False(Page(typeof(UipAbout)).IsVisible());
		Assert.True(Page(typeof(UipSetting)).IsVisible());
		// The About button that hid its page is drawn at full size again, not pressed.
		Assert.Contains(EngineHost.Draws, d => d.Texture == "UI/UipSetting/mAbout" && d.Rect.width == 360);

		Tap(820, 510);
		Assert.True(Shows("UI/UipHelp/mBack"));
		Tap(120, 660);
		Assert.False(Page(typeof(UipHelp)).IsVisible());
		Assert.True(Page(typeof(UipSetting)).IsVisible());
	}

	// The device's back key on the home page asks whether to leave the game.
	[Fact]
	public void BackKeyOnTheHomePageAsksToQuit()
	{
		StartGame();
		Tap(600, 530);
		EngineHost.Key("BACK");
		EngineHost.RunFrames(10);
		Assert.True(Page(typeof(UipSystemDialog)).IsVisible());
		Assert.Contains(EngineHost.Draws, d => d.Text == "Leave the game?");
	}

	[Fact]
	public void DaySignInShowsOnTheDaysFirstStartAndPaysOnce()
	{
		FirstRunToTheTutorialPurchase();
		Tap(600, 530);
		Assert.True(Shows("UI/UipDaySignIn/mSignIn"));
		uint money = WalletManager.Instance().GetCurrMoney();
		int reward = PrivilegeManager.Instance().CalculateSignReward(EAdditionReward.AR_GoldCoin, 10000);

		Tap(600, 580);
		Assert.False(Page(typeof(UipDaySignIn)).IsVisible());
		Assert.True(Page(typeof(UipHome)).IsVisible());
		Assert.Equal(money + (uint)reward, WalletManager.Instance().GetCurrMoney());

		// Started again the same day: straight to the menu, nothing paid.
		Restart();
		Tap(600, 530);
		Assert.False(Page(typeof(UipDaySignIn)).IsVisible());
		Assert.True(Page(typeof(UipHome)).IsVisible());
		Assert.Equal(money + (uint)reward, WalletManager.Instance().GetCurrMoney());
	}
}
