/// <summary>
/// The game's own message box for SystemCaller: title, text and OK, with Cancel too for a system
/// dialog. A button closes it, then runs the caller's callback with its object.
/// </summary>
[System.Serializable]
public class UipSystemDialog : UiDialog
{
	public enum DIALOG_TYPE
	{
		SYS_DIALOG,
		ALERT_DIALOG,
	}

	public UiBox			mBg;
	public UiBox			mFrame;
	public UiLabel			mTitle;
	public UiLabel			mText;
	public UiLabelButton	mOK;
	public UiLabelButton	mCancel;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mFrame);
		AddControl(mTitle);
		AddControl(mText);
		AddControl(mOK);
		AddControl(mCancel);
		mBg.SetRect(0, 0, GetWidth(), GetHeight());
		mBg.SetTexture(Singleton<UiManager>.Instance().GetBlackTexture());
	}

	public virtual void SetupDialog(CallSysDialog csd, DIALOG_TYPE type)
	{
		mCall = csd;
		mTitle.SetText(csd.mTitle);
		mText.SetText(csd.mText);
		mOK.SetText(csd.mOKText);
		mCancel.SetText(csd.mCancelText);
		mCancel.SetVisible(type == DIALOG_TYPE.SYS_DIALOG);
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		AnswerCall(button, type, mOK, mCancel);
	}
}
