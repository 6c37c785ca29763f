/*
 * An integer width and height, 0 by 0 when built with no arguments.
 */
using System;

[Serializable]
public class UiSize
{
	public int width;
	public int height;

	public UiSize()
	{
	}

	public UiSize(int width, int height)
	{
		this.width = width;
		this.height = height;
	}
}
