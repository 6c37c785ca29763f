using System;

/// <summary>
/// The tutorial's talk: a line of text over the screen; a tap anywhere closes it and moves the
/// tutorial on to the step it was set up with.
/// </summary>
[Serializable]
public class UipTutorial : UiDialog
{
	public UiBox		mTalkBg;
	public UiBox		mCharactor;
	public UiLabel		mText;
	public UiButton		mInvisibleBtn;

	private int			mNextStep;

	public override void CreateChild()
	{
		AddControl(mTalkBg);
		AddControl(mCharactor);
		AddControl(mText);
		AddControl(mInvisibleBtn);
	}

	/// <summary>
	/// Shows the text; the tap that closes it goes on with nextStep.
	/// </summary>
	public virtual void SetupPage(string text, int nextStep)
	{
		mText.SetText(text);
		mNextStep = nextStep;
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0 && button == mInvisibleBtn)
		{
			Hide();
			TutorialMaskManager.Instance().GoOnTutorial(mNextStep);
		}
	}
}
