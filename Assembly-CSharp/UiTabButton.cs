/*
 * A UiButton with a selected flag and a texture for the selected state; both are only stored and
 * returned here.
 */
using System;
using UnityEngine;

[Serializable]
public class UiTabButton : UiButton
{
	public bool mIsSelected;

	public Texture2D mSelectedTexture;

	public virtual void SetTextureSelected(Texture2D tex)
	{
		mSelectedTexture = tex;
	}

	public virtual Texture2D GetTextureSelected()
	{
		return mSelectedTexture;
	}

	public virtual bool IsSelected()
	{
		return mIsSelected;
	}

	public virtual void SetSelected(bool val)
	{
		mIsSelected = val;
	}

	public override void Main()
	{
	}
}
