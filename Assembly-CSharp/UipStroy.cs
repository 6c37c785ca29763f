using System;

/// <summary>
/// The story career's levels, one button each (level i + 1 on button i) with its lock. An open
/// level tells its story first (UipTalking, which then opens the level's stages) or, with no story,
/// opens its stages at once. In the tutorial it is the page that step 20 talks on and step 21
/// points at the first level of.
/// </summary>
[Serializable]
public class UipStroy : UiPageIReadyGo, ITutorial
{
	public UiBox		mBackground;
	public UiButton[]	mLevelBtn;
	public UiLabel[]	mLevelName;
	public UiBox[]		mLock;

	public override void CreateChild()
	{
		AddControl(mBackground);
		AddControl(mLevelBtn);
		AddControl(mLevelName);
		AddControl(mLock);
	}

	public override void OnShow()
	{
		for (int i = 0; i < mLevelBtn.Length; i++)
		{
			CareerData data = CareerManager.Instance().GetCareer(i + 1);
			mLevelBtn[i].SetVisible(data != null);
			if (i < mLevelName.Length)
				mLevelName[i].SetText(data != null ? (i + 1).ToString() : string.Empty);
			if (i < mLock.Length)
				mLock[i].SetVisible(data != null && data.mIsLock);
		}
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
			TutorialMaskManager.Instance().RegisterNotify(this);
	}

	public override void OnHide()
	{
		TutorialMaskManager.Instance().UnRegisterNotify(this);
	}

	public override void OnTutorialAction(int step)
	{
		if (!PlayerInfoManager.Instance().GetIsFirstInGame() || mLevelBtn.Length == 0)
			return;
		if ((int)ETutorialStep.StepStroyTalk == step)
		{
			UipTutorial talk = (UipTutorial)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorial));
			talk.SetupPage(GameMessageManager.Instance().GetString(1180), (int)ETutorialStep.StepStroyBattle);
		}
		else if ((int)ETutorialStep.StepStroyBattle == step)
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(mLevelBtn[0]);
			TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(mLevelBtn[0]);
			TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
			TutorialMaskManager.Instance().GetUipTutorialMask().Show();
		}
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		for (int i = 0; i < mLevelBtn.Length; i++)
		{
			if (button == mLevelBtn[i])
			{
				OpenLevel(i + 1);
				break;
			}
		}
	}

	private void OpenLevel(int level)
	{
		CareerData data = CareerManager.Instance().GetCareer(level);
		if (data == null)
			return;
		if (data.mIsLock)
		{
			CareerManager.Instance().PurchaseUnlockAllMap();
			return;
		}
		if (TutorialMaskManager.Instance().GetUipTutorialMask() && TutorialMaskManager.Instance().GetUipTutorialMask().IsVisible())
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
			TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
		}
		if (StroyDataManager.Instance().GetStroyDate(level) != null)
		{
			UipTalking talking = (UipTalking)Singleton<UiManager>.Instance().GetUiPage(typeof(UipTalking));
			talking.Setup(level);
		}
		else
		{
			UipSubCareer subCareer = (UipSubCareer)Singleton<UiManager>.Instance().GetNextPage(typeof(UipStroy), "UipSubCareer");
			subCareer.SetupPage(data);
		}
	}
}
