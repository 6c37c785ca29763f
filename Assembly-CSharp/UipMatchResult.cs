using System;

/// <summary>
/// The banner over the end of a race: the success or the failed picture. It fades out when the
/// result is on its way.
/// </summary>
[Serializable]
public class UipMatchResult : UiPage
{
	private const string HIDE_ANIM = "Hide";

	public UiBox	mSuccess;
	public UiBox	mFailed;

	public override void CreateChild()
	{
		AddControl(mSuccess);
		AddControl(mFailed);
	}

	public override void OnShow()
	{
		SetAlpha(1f);
		mSuccess.Hide();
		mFailed.Hide();
	}

	public virtual void ShowSuccess()
	{
		mSuccess.Show();
		mFailed.Hide();
	}

	public virtual void ShowFailed()
	{
		mFailed.Show();
		mSuccess.Hide();
	}

	public virtual void BeginHide()
	{
		if (IsVisible())
			Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, HIDE_ANIM, UiPageAnimationManager.EaseType.linear);
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == HIDE_ANIM)
			Hide();
	}
}
