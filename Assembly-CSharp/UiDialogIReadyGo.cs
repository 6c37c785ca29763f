/// <summary>
/// The base of the main menu's dialogs: the ways they are filled before they show.
/// </summary>
[System.Serializable]
public class UiDialogIReadyGo : UiDialog
{
	public virtual void Setup(int levelId)
	{
	}

	public virtual void SetupDialog(CallSysDialog csd)
	{
	}

	public virtual void SetContent(string str)
	{
	}

	public virtual void SetBonusIsShow(bool isShow)
	{
	}

	public virtual void RemindFinishLevel(int levelId)
	{
	}
}
