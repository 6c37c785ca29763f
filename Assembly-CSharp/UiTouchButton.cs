using System;

/// <summary>
/// A button that the race drives by touch: the finger going down on it sends OnTouchCtrlDown to
/// its page, and going up again OnTouchCtrlUp.
/// </summary>
[Serializable]
public class UiTouchButton : UiButton
{
	protected override void OnClick(int type)
	{
		if (GetMsg() != null)
			GetMsg().OnTouchCtrlDown(this);
	}

	public override bool OnMouseButtonUp(EUM_MouseButton button, UnityEngine.Vector2 mousePos)
	{
		bool pressed = mIsPressed;
		base.OnMouseButtonUp(button, mousePos);
		if (pressed && GetMsg() != null)
			GetMsg().OnTouchCtrlUp(this);
		return true;
	}
}
