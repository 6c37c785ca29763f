using System;
using UnityEngine;

/// <summary>
/// A button that stays on or off: each left click flips it before the page hears of the click,
/// and while on it shows mTextureOn.
/// </summary>
[Serializable]
public class UiToggleBox : UiButton
{
    public Texture2D mTextureOn;
    public bool mIsOn;

    public UiToggleBox()
    {
    }

    public UiToggleBox(UiToggleBox other)
        : base(other)
    {
        mTextureOn = other.mTextureOn;
        mIsOn = other.mIsOn;
    }

    protected override Texture2D GetStateTexture()
    {
        if (mIsOn && mTextureOn)
            return mTextureOn;
        return base.GetStateTexture();
    }

    protected override void OnClick(int type)
    {
        if (type == ON_UI_BUTTON)
            mIsOn = !mIsOn;
        base.OnClick(type);
    }

    public override void Main()
    {
    }
}
