/*
 * Promotion dialog that shows the text passed to SetContent and pops in with a fade and a scale.
 * The close button is shown only when mPageTag is non-zero. OK notifies GamePusherManager and then
 * closes the dialog, while close only closes it. BeginHide starts the "Hide" animations, and
 * AnimCallBack finishes the hide and restores alpha.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class UipPromotePage : UiDialogIReadyGo
{
	public UiBox mBg;

	public UiBox mTitle;

	public UiLabel mText;

	public UiBox mGirl;

	public UiButton mClose;

	public UiBoxButton mOKBtn;

	public UipPromotePage()
	{
	}

    public override   void CreateChild()
	{
		AddControl((UiControl) mBg);
		AddControl((UiControl) mTitle);
		AddControl((UiControl) mGirl);
		AddControl((UiControl) mText);
		AddControl((UiControl) mClose);
		AddControl((UiControl) mOKBtn);
	}

    public override   void SetContent(string str)
	{
		mText.SetText(str);
	}

    public override   void OnShow()
	{
		Singleton<UiPageAnimationManager>.Instance().AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		// The show popup takes its four sizes in the reverse order of the hide popup's 30, 30, 80,
		// 60.
		Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		// When mPageTag is 0, OK is the only button this class handles that can close the dialog.
		mClose.SetVisible(mPageTag != 0);
	}

    public override   void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide")
		{
			Hide();
			SetAlpha(1f);
		}
	}

    public override   void OnButtonClick(UiButton button, int type)
	{
		UipPromotePage uipPromotePage = this;
		if (type == 0)
		{
			if (RuntimeServices.EqualityOperator(mOKBtn, button))
			{
				// Notifies the pusher with a null argument before the dialog starts hiding.
				GamePusherManager.Instance().OnPushOKClick(null);
				uipPromotePage.BeginHide();
				
			}
			else if (RuntimeServices.EqualityOperator(mClose, button))
			{
				uipPromotePage.BeginHide();
			
			}
		}
	}

	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;
		// Only animations named "Hide" trigger the final hide in AnimCallBack.
		animInfo = Singleton<UiPageAnimationManager>.Instance().AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
	}

    public override   void Main()
	{
	}
}
