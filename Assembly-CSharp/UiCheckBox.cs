using System;
using UnityEngine;

/// <summary>
/// A box that is ticked or not. Each press flips it and tells the page through OnCheckBoxChanged;
/// SetCheck sets it quietly. The normal texture shows it unticked, mTextureCheck ticked.
/// </summary>
[Serializable]
public class UiCheckBox : UiButton
{
    public Texture2D mTextureCheck;
    public bool mIsCheck;

    public UiCheckBox()
    {
    }

    public UiCheckBox(UiCheckBox other)
        : base(other)
    {
        mTextureCheck = other.mTextureCheck;
        mIsCheck = other.mIsCheck;
    }

    public virtual bool IsCheck()
    {
        return mIsCheck;
    }

    public virtual void SetCheck(bool check)
    {
        mIsCheck = check;
    }

    protected override Texture2D GetStateTexture()
    {
        if (mIsCheck && mTextureCheck)
            return mTextureCheck;
        return base.GetStateTexture();
    }

    protected override void OnClick(int type)
    {
        // Only a left click flips the box.
        if (type != ON_UI_BUTTON)
            return;
        mIsCheck = !mIsCheck;
        if (GetMsg() != null)
            GetMsg().OnCheckBoxChanged(this);
    }

    public override void Main()
    {
    }
}
