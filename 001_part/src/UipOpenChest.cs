/// <summary>
/// What a chest gave: the dialog that ChestManager fills (SetupDialog) with the award, OK to open
/// another (its mOKCallBack) and Cancel to stop.
/// </summary>
[System.Serializable]
public class UipOpenChest : UiDialog
{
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

	public virtual void SetupDialog(CallSysDialog csd)
	{
		mCSD = csd;
		mTitle.SetText(csd.mTitle);
		mText.SetText(csd.mText);
		mOK.SetText(csd.mOKText);
		mCancel.SetText(csd.mCancelText);
		ShowModal();
	}

	/// <summary>
	/// The dialog closes before the callback runs, so that opening another chest may show it again.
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
