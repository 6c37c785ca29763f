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

	private CallSysDialog	mCSD;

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
		mCSD = csd;
		mTitle.SetText(csd.mTitle);
		mText.SetText(csd.mText);
		mOK.SetText(csd.mOKText);
		mCancel.SetText(csd.mCancelText);
		mCancel.SetVisible(type == DIALOG_TYPE.SYS_DIALOG);
		ShowModal();
	}

	/// <summary>
	/// The dialog closes before the callback runs, so that the callback may open it again.
	/// </summary>
	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != UiButton.ON_UI_BUTTON || mCSD == null)
			return;
		CallSysDialog csd = mCSD;
		if (button == mOK)
		{
			mCSD = null;
			CloseModal();
			if (csd.mOKCallBack != null)
				csd.mOKCallBack(csd.mObject);
		}
		else if (button == mCancel)
		{
			mCSD = null;
			CloseModal();
			if (csd.mCancelCallBack != null)
				csd.mCancelCallBack(csd.mObject);
		}
	}
}
