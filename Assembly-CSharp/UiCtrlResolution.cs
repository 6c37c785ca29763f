using System;

/// <summary>
/// A control's alignment and sizing when its page changes size (UiCtrlProperty._ResolutionSetting).
/// </summary>
[Serializable]
public class UiCtrlResolution
{
	public UiCtrlAlign_Horizontal	_AlignHorizontal;
	public UiCtrlAlign_Vertical		_AlignVertical;
	public UiCtrlSize_Horizontal	_SizeHorizontal;
	public UiCtrlSize_Vertical		_SizeVertical;

	public UiCtrlResolution()
	{
	}

	public UiCtrlResolution(UiCtrlResolution other)
	{
		_AlignHorizontal = other._AlignHorizontal;
		_AlignVertical = other._AlignVertical;
		_SizeHorizontal = other._SizeHorizontal;
		_SizeVertical = other._SizeVertical;
	}
}
