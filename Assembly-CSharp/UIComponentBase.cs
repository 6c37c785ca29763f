using System;
using UnityEngine;

/// <summary>
/// Base of the UI components: the hooks a component answers through its life, and the font
/// settings that a font component (UIFont, UISysFont) holds.
/// </summary>
[Serializable]
public class UIComponentBase
{
	protected virtual void OnInit()
	{
	}

	protected virtual void OnInitRes()
	{
	}

	protected virtual bool OnValid()
	{
		return true;
	}

	protected virtual void OnBeforeDestroy()
	{
	}

	public virtual int GetFontSize()
	{
		return 0;
	}

	public virtual void SetFontSize(int size)
	{
	}

	public virtual Font GetFont()
	{
		return null;
	}

	public virtual void SetFont(Font font)
	{
	}

	public virtual string GetFontName()
	{
		return string.Empty;
	}

	public virtual FontStyle GetFontStyle()
	{
		return FontStyle.Normal;
	}

	public virtual void SetFontStyle(FontStyle fontStyle)
	{
	}

	public virtual void Main()
	{
	}
}
