/// <summary>
/// The loading block that SystemCaller shows modal while the game waits: it dims the screen
/// and takes every tap until BeginHide fades it out.
/// </summary>
[System.Serializable]
public class UipSystemBlock : UiPage
{
	public UiBox		mBg;
	public UiBox		mLogo;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mLogo);
		mBg.SetRect(0, 0, GetWidth(), GetHeight());
		mBg.SetTexture(Singleton<UiManager>.Instance().GetBlackTexture());
	}

	public virtual void BeginHide()
	{
		UiPageAnimationManager.AnimInfo animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide")
		{
			CloseModal();
			SetAlpha(1f);
		}
	}
}
