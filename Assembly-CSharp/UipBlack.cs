/// <summary>
/// A black cover over the screen that fades out once shown, as a race scene appears.
/// </summary>
[System.Serializable]
public class UipBlack : UiPage
{
	public UiBox		mBg;

	public override void CreateChild()
	{
		AddControl(mBg);
		mBg.SetRect(0, 0, GetWidth(), GetHeight());
		mBg.SetTexture(Singleton<UiManager>.Instance().GetBlackTexture());
	}

	public override void OnShow()
	{
		Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide")
		{
			Hide();
			SetAlpha(1f);
		}
	}
}
