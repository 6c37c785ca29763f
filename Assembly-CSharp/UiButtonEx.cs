using System;
using UnityEngine;

/// <summary>
/// A button that also remembers its last click until the owner asks: IsClick answers true once
/// per click. Used by controls that poll their buttons while drawing.
/// </summary>
[Serializable]
public class UiButtonEx : UiButton
{
    private bool mIsClick;

    public UiButtonEx()
    {
    }

    public UiButtonEx(UiButtonEx other)
        : base(other)
    {
    }

    public virtual bool IsClick()
    {
        bool click = mIsClick;
        mIsClick = false;
        return click;
    }

    protected override void OnClick(int type)
    {
        if (type == ON_UI_BUTTON)
            mIsClick = true;
        base.OnClick(type);
    }

    public override void Main()
    {
    }
}
