/// <summary>
/// The toast of SystemCaller: a line of text at the top, middle or bottom of the screen for some
/// seconds, then it fades out. Its prefab lets taps through it and keeps it on top.
/// </summary>
[System.Serializable]
public class UitSysTips : UiPage
{
	// Distance of a top or bottom toast from the screen's edge.
	private const int		EDGE_SPACE = 100;

	public UiBox			mBg;
	public UiLabel			mText;

	private float			mTimeLeft;
	private bool			mCounting;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mText);
	}

	/// <summary>
	/// Shows the text for the given seconds; a toast already shown takes the new text and time.
	/// </summary>
	public virtual void SetupTips(string text, EToastType type, int time)
	{
		mText.SetText(text);
		if (type == EToastType.Top)
			_PosY = EDGE_SPACE;
		else if (type == EToastType.Mid)
			_PosY = (UiManager.DESIGN_HEIGHT - mBg.GetHeight()) / 2;
		else
			_PosY = UiManager.DESIGN_HEIGHT - EDGE_SPACE - mBg.GetHeight();
		mTimeLeft = time;
		mCounting = true;
		Show();
		Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
	}

	protected override void Tick(float deltaTime)
	{
		if (!mCounting)
			return;
		mTimeLeft -= deltaTime;
		if (mTimeLeft <= 0)
		{
			mCounting = false;
			BeginHide();
		}
	}

	public virtual void BeginHide()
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
