using System;
using UnityEngine;

/// <summary>
/// A progress bar: the fill box over the background box, as high as the bar and as wide as the
/// value's share of the range times the bar's width. Values outside the range are held to its ends.
/// </summary>
[Serializable]
public class UiProcessBar : UiControl
{
    public UiBox mBgBox = new UiBox();
    public UiBox mFillBox = new UiBox();
    public uint mMinValue;
    public uint mMaxValue = 100;
    public uint mCurValue;

    public UiProcessBar()
    {
    }

    public UiProcessBar(UiProcessBar other)
        : base(other)
    {
        mBgBox = new UiBox(other.mBgBox);
        mFillBox = new UiBox(other.mFillBox);
        mMinValue = other.mMinValue;
        mMaxValue = other.mMaxValue;
        mCurValue = other.mCurValue;
    }

    public override void CreateChild()
    {
        AddChild(mBgBox);
        AddChild(mFillBox);
    }

    public override void Init()
    {
        UpdateFill();
    }

    public virtual UiBox GetFillBox()
    {
        return mFillBox;
    }

    public virtual uint GetCurValue()
    {
        return mCurValue;
    }

    public virtual void SetCurValue(uint val)
    {
        mCurValue = val;
        UpdateFill();
    }

    public virtual void SetMaxValue(uint max)
    {
        mMaxValue = max;
        UpdateFill();
    }

    public virtual void SetMinMaxValue(uint min, uint max)
    {
        mMinValue = min;
        mMaxValue = max;
        UpdateFill();
    }

    protected override void OnSizeChanged()
    {
        UpdateFill();
    }

    /// <summary>
    /// 30 in 0..120 on a 200 px bar gives a 50 px fill; an empty range gives no fill.
    /// </summary>
    private void UpdateFill()
    {
        float ratio = 0f;
        if (mMaxValue > mMinValue)
            ratio = Mathf.Clamp01(((float)mCurValue - mMinValue) / (mMaxValue - mMinValue));
        mFillBox.SetWidth((int)(GetWidth() * ratio));
        mFillBox.SetHeight(GetHeight());
    }

    public override void Main()
    {
    }
}
