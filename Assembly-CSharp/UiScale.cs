/*
 * A float x, y scale pair, built from two values or copied field by field from another.
 */
using System;

[Serializable]
public class UiScale
{
	public float x;
	public float y;

	public UiScale(float x, float y)
	{
		this.x = x;
		this.y = y;
	}

	public UiScale(UiScale other)
	{
		x = other.x;
		y = other.y;
	}
}
