/// <summary>
/// How a control follows a change of its page's size (UiControl.UiEvent_OnPageChangedSize).
/// </summary>
public enum UiCtrlSize_Vertical
{
	None,
	Full,
}
