using System;
using UnityEngine;

/// <summary>
/// The tip a control shows while the mouse is over it (UiManager.ShowTips): its text and the
/// text's colour.
/// </summary>
[Serializable]
public class UiTipsInfo
{
	public bool		_EnableTips;
	public string	_Contain;
	public Color	_ContainColor;

	public UiTipsInfo()
	{
		_EnableTips = false;
		_Contain = string.Empty;
		_ContainColor = Color.white;
	}

	public UiTipsInfo(UiTipsInfo other)
	{
		_EnableTips = other._EnableTips;
		_Contain = other._Contain;
		_ContainColor = other._ContainColor;
	}

	public virtual bool IsEnable()
	{
		return _EnableTips;
	}
}
