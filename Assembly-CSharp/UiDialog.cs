/// <summary>
/// A page that opens over the others, mostly through ShowModal, and closes with CloseModal.
/// </summary>
[System.Serializable]
public class UiDialog : UiPage
{
	/// <summary>
	/// The call a dialog asks about: its OK or cancel button answers it (AnswerCall).
	/// </summary>
	protected CallSysDialog mCall;

	/// <summary>
	/// Shows the dialog with a message of the caller's.
	/// </summary>
	public virtual void ShowMsg(string text)
	{
	}

	/// <summary>
	/// A click on the OK or cancel button answers the call: the dialog lets it go and closes
	/// before the callback runs, so that a callback may open the dialog again.
	/// </summary>
	protected virtual void AnswerCall(UiButton button, int type, UiButton ok, UiButton cancel)
	{
		CallSysDialog call = mCall;
		if (type != UiButton.ON_UI_BUTTON || call == null || button != ok && button != cancel)
			return;
		mCall = null;
		CloseModal();
		CallSysDialogCallBack callBack = button == ok ? call.mOKCallBack : call.mCancelCallBack;
		if (callBack != null)
			callBack(call.mObject);
	}
}
