using System;
using UnityEngine;

/// <summary>
/// A label that types its text out one character every mTypeInterval seconds while playing. Stop
/// shows the whole text at once.
/// </summary>
[Serializable]
public class UiTypingLabel : UiLabel
{
    public float mTypeInterval = 0.05f;

    private string mTotalStr = string.Empty;
    private int mShowCount;
    private float mTimePass;
    private bool mIsPlaying;

    public UiTypingLabel()
    {
    }

    public UiTypingLabel(UiTypingLabel other)
        : base(other)
    {
        mTypeInterval = other.mTypeInterval;
    }

    /// <summary>
    /// Starts the text over from its first character, playing.
    /// </summary>
    public virtual void SetTotalStr(string str)
    {
        mTotalStr = str;
        mShowCount = 0;
        mTimePass = 0;
        mIsPlaying = true;
        SetText(string.Empty);
    }

    public virtual void Play()
    {
        mIsPlaying = mShowCount < mTotalStr.Length;
    }

    public virtual void Pause()
    {
        mIsPlaying = false;
    }

    public virtual void Stop()
    {
        mIsPlaying = false;
        mShowCount = mTotalStr.Length;
        SetText(mTotalStr);
    }

    public virtual bool IsPlaying()
    {
        return mIsPlaying;
    }

    public override void Tick(float deltaTime)
    {
        if (!mIsPlaying)
            return;
        mTimePass += deltaTime;
        // A long frame types several characters: 0.12 s at 0.05 s each types two.
        while (mTimePass >= mTypeInterval && mShowCount < mTotalStr.Length)
        {
            mTimePass -= mTypeInterval;
            ++mShowCount;
        }
        SetText(mTotalStr.Substring(0, mShowCount));
        if (mShowCount >= mTotalStr.Length)
            mIsPlaying = false;
    }

    public override void Main()
    {
    }
}
