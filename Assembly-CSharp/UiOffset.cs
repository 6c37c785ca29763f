/*
 * An integer x, y offset, 0 by 0 by default; GetVector gives it as a float Vector2.
 */
using System;
using UnityEngine;

[Serializable]
public class UiOffset
{
	public int x;
	public int y;

	public UiOffset()
	{
	}

	public virtual Vector2 GetVector()
	{
		return new Vector2(x, y);
	}
}
