using System;
using UnityEngine;

/// <summary>
/// Time display that adds a separator texture, with spacing and a vertical offset, between digit
/// groups.
/// </summary>
[Serializable]
public class UiTimePrefab : UiNumberPrefab
{
    public Texture2D _SplitTexture;

    public int _SplitLeftSpace;

    public int _SplitRightSpace;

    public int _SplitOffsetY;

    public override Texture2D GetSplitTexture()
    {
        return _SplitTexture;
    }

    /// <summary>
    /// The separator is drawn at the texture's full size.
    /// </summary>
    public override int GetSplitWidth()
    {
        return _SplitTexture.width;
    }

    public override int GetSplitHeight()
    {
        return _SplitTexture.height;
    }

    public override int GetSplitLeftSpace()
    {
        return _SplitLeftSpace;
    }

    public override int GetSplitRightSpace()
    {
        return _SplitRightSpace;
    }

    public override int GetSplitOffsetY()
    {
        return _SplitOffsetY;
    }

    public override void Main()
    {
    }
}
