using System;

/// <summary>
/// The stages of one story level, one button each (stage i on button i) with its stars and lock.
/// An open stage goes to the race-ready page with its challenge; a locked one offers to unlock
/// every stage. In the tutorial, step 21 points at the first stage, and choosing it moves on to
/// the race-ready page's steps.
/// </summary>
[Serializable]
public class UipSubCareer : UiPageIReadyGo
{
	public UiBox		mBackground;
	public UiLabel		mTitle;
	public UiButton[]	mStageBtn;
	public UiLabel[]	mStageName;
	public UiNumber[]	mStarCount;
	public UiBox[]		mLock;

	private CareerData	mCareerData;

	public override void CreateChild()
	{
		AddControl(mBackground);
		AddControl(mTitle);
		AddControl(mStageBtn);
		AddControl(mStageName);
		AddControl(mStarCount);
		AddControl(mLock);
	}

	/// <summary>
	/// Opens the page on the level's stages, coming from the level list.
	/// </summary>
	public override void SetupPage(CareerData careerData)
	{
		mCareerData = careerData;
		if (IsVisible())
			OnShow();
		else
			Singleton<UiManager>.Instance().ShowNextPage(typeof(UipStroy), GetType());
	}

	/// <summary>
	/// Made again after a race scene, the page has no level yet: it shows the level of the stage
	/// that race-ready holds.
	/// </summary>
	public override void OnShow()
	{
		ChanllengeData cd = Singleton<RaceReadyManager>.Instance().GetChanllengeData();
		if (mCareerData == null && cd != null && cd.ccd != null)
			mCareerData = CareerManager.Instance().GetCareer(cd.ccd.mCareerLevel);
		if (mCareerData == null)
			return;
		mTitle.SetText(mCareerData.mLevel.ToString());
		for (int i = 0; i < mStageBtn.Length; i++)
		{
			CareerChildData child = i < mCareerData.mChildData.Length ? mCareerData.mChildData[i] : null;
			mStageBtn[i].SetVisible(child != null);
			if (i < mStageName.Length)
				mStageName[i].SetText(child != null ? child.mMapName : string.Empty);
			if (i < mStarCount.Length)
			{
				mStarCount[i].SetVisible(child != null);
				if (child != null)
					mStarCount[i].SetCurValue(CareerManager.Instance().GetStarCount(child.mCareerLevel, child.mChildId));
			}
			if (i < mLock.Length)
				mLock[i].SetVisible(child != null && child.mIsLock);
		}
		if (PlayerInfoManager.Instance().GetIsFirstInGame() && (int)ETutorialStep.StepStroyBattle == TutorialMaskManager.Instance().GetCurrStep() && mStageBtn.Length > 0)
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(mStageBtn[0]);
			TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(mStageBtn[0]);
			TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
			TutorialMaskManager.Instance().GetUipTutorialMask().Show();
		}
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0 || mCareerData == null)
			return;
		for (int i = 0; i < mStageBtn.Length && i < mCareerData.mChildData.Length; i++)
		{
			if (button == mStageBtn[i])
			{
				ChooseStage(mCareerData.mChildData[i]);
				break;
			}
		}
	}

	private void ChooseStage(CareerChildData child)
	{
		if (CareerManager.Instance().GetCareerChildIsLock(child.mCareerLevel, child.mChildId))
		{
			CareerManager.Instance().PurchaseUnlockAllMap();
			return;
		}
		LevelData levelData = Singleton<LevelDataManager>.Instance().GetData(child.mMapId);
		ChanllengeData cd = CareerManager.Instance().CareerChanllengeForPage(child.mMatchType, child, levelData);
		Singleton<RaceReadyManager>.Instance().SetChanllengeData(cd);
		bool tutorial = PlayerInfoManager.Instance().GetIsFirstInGame() && (int)ETutorialStep.StepStroyBattle == TutorialMaskManager.Instance().GetCurrStep();
		if (tutorial)
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
			TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
		}
		Singleton<UiManager>.Instance().ShowNextPage(GetType(), "UipRaceReady");
		if (tutorial)
			TutorialMaskManager.Instance().GoOnTutorial(ZXTutorialStep.TutorialStep_24);
	}
}
