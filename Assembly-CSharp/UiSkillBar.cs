/*
 * Draws a horizontal bar with a current segment and a next segment over a background, both scaled
 * against a maximum. SetMaxValue should come first: the segment setters divide by mMaxVal and hide
 * their segment while the maximum is zero or less. SetMaxValue also sets the background and this
 * control to mMaxWidth. Changing the maximum does not resize segments already set, so SetCurValue
 * and SetNextValue must be called again afterwards.
 */
using UnityEngine;
/// <summary>
/// 技能控制栏
/// </summary>
[System.Serializable]
public class UiSkillBar : UiControl
{
    public UiBox mBg;
    public UiBox mNextValue;
    public UiBox mCurValue;
    public UiBox mSplash;
    /// <summary>
    /// Sets the full bar width in pixels, which is the width a segment gets when its value equals
    /// the maximum.
    /// </summary>
    public int mMaxWidth = 0;

    protected float mCurVal;
    protected float mNextVal;
    protected float mMaxVal;
    //---------------UiControl--------------------
    public UiSkillBar(){}
    public UiSkillBar(UiSkillBar other)
        : base(other)
    {
        this.mBg = new UiBox(other.mBg);
        this.mNextValue = new UiBox(other.mNextValue);
        this.mCurValue = new UiBox(other.mCurValue);
        this.mSplash = new UiBox(other.mSplash);
        this.mMaxWidth = other.mMaxWidth;
    }
    public override void CreateChild()
    {
        this.AddChild(mBg);
        this.AddChild(mNextValue);
        this.AddChild(mCurValue);
        this.AddChild(mSplash);
    }

    //---------------Getter/Setter--------------------
    virtual public int GetMaxWidth() { return mMaxWidth; }
    virtual public void SetMaxWidth(int max) { mMaxWidth = max; }

    virtual public float GetMaxValue() { return mMaxVal; }
    virtual public void SetMaxValue(float max)
    {
        mMaxVal = max;
        // A maximum of zero or less hides the whole bar.
        if (mMaxVal <= 0)
            SetVisible(false);
        else
        {
            mBg.SetWidth(mMaxWidth);
            SetWidth(mMaxWidth);
            SetVisible(true);
        }
    }

    virtual public float GetCurValue() { return mCurVal; }
    virtual public void SetCurValue(float cur)
    {
        mCurVal = cur;
        // A current value of zero or less, or a maximum of zero or less, hides the segment instead
        // of dividing.
        if (mCurVal <= 0 || mMaxVal <= 0)
            mCurValue.SetVisible(false);
        else
        {
            // The nine-slice left and right borders are always kept, so only the width between
            // them scales. For example, with borders 4 + 4, mMaxWidth 200, and a value of 30 out
            // of 60, the width is 8 + 0.5 × 192 = 104 pixels. No clamp is applied, so a value
            // above the maximum makes the segment wider than mMaxWidth.
            int fixedLen = mCurValue.mNineSlicing.mLeft + mCurValue.mNineSlicing.mRight;
            mCurValue.SetWidth((int)(fixedLen + (mCurVal / mMaxVal) * (mMaxWidth - fixedLen)));
            mCurValue.SetVisible(true);
        }
    }

    virtual public float GetNextValue() { return mNextVal; }
    virtual public void SetNextValue(float next)
    {
        mNextVal = next;
        if (mNextVal <= 0 || mMaxVal <= 0)
            mNextValue.SetVisible(false);
        else
        {
            // Uses the same width formula as the current segment, based on this box's own borders.
            int fixedLen = mNextValue.mNineSlicing.mLeft + mNextValue.mNineSlicing.mRight;
            mNextValue.SetWidth((int)(fixedLen + (mNextVal / mMaxVal) * (mMaxWidth - fixedLen)));
            mNextValue.SetVisible(true);
        }
    }

    virtual public void VisibleCurValue(bool visible) { mCurValue.SetVisible(visible); }
    virtual public void VisibleNextValue(bool visible) { mNextValue.SetVisible(visible); }
    virtual public void VisibleMaxValue(bool visible) { mBg.SetVisible(visible); }
  
	public override void Main()
	{
		
	}
}
