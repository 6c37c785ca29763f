using System;
using UnityEngine;

/// <summary>
/// A page's scale around a pivot, shared by the page's controls: maps sizes from the layout to
/// what is drawn, and points from the 1200 x 720 layout back into the page's unscaled layout.
/// </summary>
[Serializable]
public class UiPosTransform
{
	private Vector2 mScale = Vector2.one;
	private Vector2 mPivot = Vector2.zero;

	public virtual void SetScale(Vector2 scale, Vector2 pivot)
	{
		mScale = scale;
		mPivot = pivot;
	}

	public virtual Vector2 GetScale()
	{
		return mScale;
	}

	public virtual Vector2 GetPivot()
	{
		return mPivot;
	}

	public virtual int GetWidth(int width)
	{
		return (int)(width * mScale.x);
	}

	public virtual int GetHeight(int height)
	{
		return (int)(height * mScale.y);
	}

	/// <summary>
	/// While the page is scaled to nothing, no point lies on it.
	/// </summary>
	public virtual Vector2 GetVector2(Vector2 point)
	{
		if (mScale.x == 0 || mScale.y == 0)
			return new Vector2(float.MaxValue, float.MaxValue);
		return new Vector2(mPivot.x + (point.x - mPivot.x) / mScale.x, mPivot.y + (point.y - mPivot.y) / mScale.y);
	}
}
