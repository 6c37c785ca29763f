using UnityEngine;
using Xunit;

public partial class UiControlsTests
{
	// The sign-in button of Resources/UI/UipDaySignIn.json: 200 x 80 at (500, 540).
	static void TapSignIn()
	{
		EngineHost.Tap(600, 580);
		EngineHost.RunFrames(3);
	}

	[Fact]
	public void DaySignInRewardsTheFirstSignInOfTheDayOnly()
	{
		UipDaySignIn page = (UipDaySignIn)Singleton<UiManager>.Instance().GetUiPage(typeof(UipDaySignIn));
		page.Show();
		EngineHost.RunFrames(1);
		uint money = WalletManager.Instance().GetCurrMoney();
		int reward = PrivilegeManager.Instance().CalculateSignReward(EAdditionReward.AR_GoldCoin, 10000);

		TapSignIn();
		Assert.False(page.IsVisible());
		Assert.True(SignInManager.Instance().IsTodaySignin());
		Assert.Equal(1, SignInManager.Instance().GetSeries());
		Assert.Equal(money + (uint)reward, WalletManager.Instance().GetCurrMoney());

		// Back on the same day: the page closes without a second reward.
		page.Show();
		EngineHost.RunFrames(1);
		TapSignIn();
		Assert.False(page.IsVisible());
		Assert.Equal(1, SignInManager.Instance().GetSeries());
		Assert.Equal(money + (uint)reward, WalletManager.Instance().GetCurrMoney());
	}
}
