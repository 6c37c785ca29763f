/// <summary>
/// A page that opens over the others, mostly through ShowModal, and closes with CloseModal.
/// </summary>
[System.Serializable]
public class UiDialog : UiPage
{
	/// <summary>
	/// Shows the dialog with a message of the caller's.
	/// </summary>
	public virtual void ShowMsg(string text)
	{
	}
}
