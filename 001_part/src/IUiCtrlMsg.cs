using UnityEngine;

/// <summary>
/// What UiManager tells a control from the mouse events of OnGUI. Points are in the 1200 x 720
/// layout (UiManager.ScreenToGUIPoint).
/// </summary>
public interface IUiCtrlMsg
{
	bool OnMouseButtonDown(EUM_MouseButton button, Vector2 mousePos);
	bool OnMouseButtonUp(EUM_MouseButton button, Vector2 mousePos);
	void UiEvent_MouseMove(Vector2 point);
	void UiEvent_MouseEnter();
	void UiEvent_MouseLeave();
}
