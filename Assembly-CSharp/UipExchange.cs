using System;

/// <summary>
/// Offers to exchange gems for the coins that are short: the OK button shows the gems asked for
/// and runs the call's OK callback (WalletManager's exchange), cancel its cancel callback.
/// </summary>
[Serializable]
public class UipExchange : UiDialogIReadyGo
{
	public UiBox		mBg;
	public UiLabel		mTitle;
	public UiLabel		mContext;
	public UiBox		mGemLogo;
	public UiLabelButton	mOK;
	public UiLabelButton	mCancel;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTitle);
		AddControl(mContext);
		AddControl(mGemLogo);
		AddControl(mOK);
		AddControl(mCancel);
	}

	public override void SetupDialog(CallSysDialog call)
	{
		if (call == null)
			return;
		mCall = call;
		mTitle.SetText(call.mTitle);
		mContext.SetText(call.mText);
		mOK.SetText(call.mOKText);
		mCancel.SetText(GameMessageManager.Instance().GetString(1066));
		ShowModal();
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		AnswerCall(button, type, mOK, mCancel);
	}
}
