using System;

/// <summary>
/// Border widths in texture pixels that keep their size when a texture is stretched.
/// </summary>
[Serializable]
public class NineSlicing
{
	public int mLeft;
	public int mRight;
	public int mTop;
	public int mBottom;
}
