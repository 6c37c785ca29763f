/// <summary>
/// What a chest gave: the system dialog's box, which ChestManager fills (SetupDialog) with the
/// award, OK to open another (its mOKCallBack) and Cancel to stop.
/// </summary>
[System.Serializable]
public class UipOpenChest : UipSystemDialog
{
	public virtual void SetupDialog(CallSysDialog csd)
	{
		SetupDialog(csd, DIALOG_TYPE.SYS_DIALOG);
	}
}
