using System;

/// <summary>
/// Mouse handling and resolution settings of a control.
/// _CaptureMouse: a press on the control keeps the mouse until it is released, wherever it moves.
/// _PenetrateMouse: the mouse passes through the control to what lies below it.
/// </summary>
[Serializable]
public class UiCtrlProperty
{
	public bool					_CaptureMouse;
	public bool					_PenetrateMouse;
	public UiCtrlResolution		_ResolutionSetting;

	public UiCtrlProperty()
	{
		_CaptureMouse = false;
		_PenetrateMouse = false;
		_ResolutionSetting = new UiCtrlResolution();
	}

	public UiCtrlProperty(UiCtrlProperty other)
	{
		_CaptureMouse = other._CaptureMouse;
		_PenetrateMouse = other._PenetrateMouse;
		_ResolutionSetting = new UiCtrlResolution(other._ResolutionSetting);
	}
}
