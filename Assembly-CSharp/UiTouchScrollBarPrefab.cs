/*
 * Creates one vertical and one horizontal touch scroll bar and hands out those same instances, so
 * every view that takes its bars from this prefab uses the same bar objects.
 */
using System;
using UnityEngine;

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

    public virtual UiTouchScrollBar GetVertical()
    {
        return mScrollbarVertical;
    }

    public virtual UiTouchScrollBar GetHorizontal()
    {
        return mScrollbarHorizontal;
    }

    public virtual void Main()
    {
    }
}
