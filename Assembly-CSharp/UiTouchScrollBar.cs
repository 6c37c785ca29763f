using System;
using UnityEngine;

/// <summary>
/// The thumb of a touch scroll view's bar. Its own size is the thumb picture's: across the bar it
/// is the bar's thickness, along it the shortest thumb. Draw puts the thumb at a point with the
/// length the view works out, or at its own length when given none; the point's place along the
/// bar counts from the view's edge (its top for a vertical bar, its left for a horizontal one).
/// </summary>
[Serializable]
public class UiTouchScrollBar
{
    [Serializable]
    public enum Type
    {
        Vertical,
        Horizontal
    }

    public Type mType;
    public int mWidth = 8;
    public int mHeight = 8;
    public Texture2D mTexture;
    private int mTrackStart;

    public UiTouchScrollBar(Type type)
    {
        mType = type;
    }

    public virtual int GetWidth()
    {
        return mWidth;
    }

    public virtual int GetHeight()
    {
        return mHeight;
    }

    /// <summary>
    /// The view's edge that the thumb's place along the bar counts from.
    /// </summary>
    public virtual void SetTrackStart(int start)
    {
        mTrackStart = start;
    }

    /// <summary>
    /// Returns the thumb's rect in the view's space, e.g. a vertical bar 8 wide drawn at (192, 40)
    /// with length 50, in a view whose top is at 100, gives (192, 140, 8, 50).
    /// </summary>
    public virtual Rect Draw(int x, int y, int length)
    {
        Rect rect;
        if (mType == Type.Vertical)
            rect = new Rect(x, mTrackStart + y, mWidth, length > 0 ? length : mHeight);
        else
            rect = new Rect(mTrackStart + x, y, length > 0 ? length : mWidth, mHeight);
        if (Event.current.type == EventType.Repaint && mTexture)
            GUI.DrawTexture(rect, mTexture, ScaleMode.StretchToFill, true);
        return rect;
    }
}
