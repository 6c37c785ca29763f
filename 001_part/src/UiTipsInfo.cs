using System;

/// <summary>
/// The tip a control shows while the mouse is over it (UiManager.ShowTips).
/// </summary>
[Serializable]
public class UiTipsInfo
{
	public bool		_Enable;
	public string	_Text;

	public UiTipsInfo()
	{
		_Enable = false;
		_Text = string.Empty;
	}

	public UiTipsInfo(UiTipsInfo other)
	{
		_Enable = other._Enable;
		_Text = other._Text;
	}

	public virtual bool IsEnable()
	{
		return _Enable && !string.IsNullOrEmpty(_Text);
	}
}
