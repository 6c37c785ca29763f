using System;
using UnityEngine;

/// <summary>
/// Holds the styled vertical and horizontal bars that a scroll view adopts in Init.
/// </summary>
[Serializable]
public class UiTouchScrollBarPrefab : MonoBehaviour
{
    public UiTouchScrollBar mScrollbarVertical;

    public UiTouchScrollBar mScrollbarHorizontal;

    public UiTouchScrollBarPrefab()
    {
        mScrollbarVertical = new UiTouchScrollBar(UiTouchScrollBar.Type.Vertical);
        mScrollbarHorizontal = new UiTouchScrollBar(UiTouchScrollBar.Type.Horizontal);
    }

    /// <summary>
    /// Returns the stored instance, so views that use this prefab share the same bar object.
    /// </summary>
    public override UiTouchScrollBar GetVertical()
    {
        return mScrollbarVertical;
    }

    public override UiTouchScrollBar GetHorizontal()
    {
        return mScrollbarHorizontal;
    }

    public override void Main()
    {
    }
}
