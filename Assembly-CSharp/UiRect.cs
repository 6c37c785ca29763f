using System;
using UnityEngine;

/// <summary>
/// Integer rect of the 1200 x 720 layout (top-left origin), as the controls keep their rects.
/// </summary>
[Serializable]
public class UiRect
{
	public int x;
	public int y;
	public int width;
	public int height;

	public UiRect()
	{
	}

	public UiRect(int x, int y, int width, int height)
	{
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public virtual bool IsPointInRect(Vector2 point)
	{
		return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	/// <summary>
	/// True when the given rect overlaps this one, even in part.
	/// </summary>
	public virtual bool IsRectInRect(float rx, float ry, float rwidth, float rheight)
	{
		return rx < x + width && rx + rwidth > x && ry < y + height && ry + rheight > y;
	}

	public virtual Rect ToRect()
	{
		return new Rect(x, y, width, height);
	}
}
