/// <summary>
/// What UiManager tells a control from the mouse events of OnGUI. Points are in the 1200 x 720
/// layout (UiManager.ScreenToGUIPoint).
/// </summary>
public interface IUiCtrlMsg
{
}
