using System;

/// <summary>
/// The first page of the main menu, shown once the menu scene has loaded. Its start button opens
/// the menu: the top bar and the home page. On a first run the player first gets the starting gift
/// and the tutorial begins at the home page; on a later run not yet signed in today the day's
/// sign-in page opens first, and its sign-in button brings up the top bar and the home page.
/// </summary>
[Serializable]
public class UipFirstMain : UiPage
{
	public UiBox		mBackground;
	public UiBox		mLogo;
	public UiButton		mStartBtn;

	public override void CreateChild()
	{
		AddControl(mBackground);
		AddControl(mLogo);
		AddControl(mStartBtn);
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0 && button == mStartBtn)
			EnterMainMenu();
	}

	private void EnterMainMenu()
	{
		Hide();
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			if (!PlayerInfoManager.Instance().IsPresentInitGift())
				PlayerInfoManager.Instance().PresentInitGift();
			TutorialMaskManager.Instance().GoOnTutorial((int)ETutorialStep.StepHomeTalkCarShop);
		}
		else if (!SignInManager.Instance().IsTodaySignin())
		{
			Singleton<UiManager>.Instance().GetUiPage(typeof(UipDaySignIn)).Show();
			return;
		}
		Singleton<UiManager>.Instance().GetUiPage(typeof(UipTopBar)).Show();
		Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome)).Show();
	}
}
