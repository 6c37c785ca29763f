using System;
using UnityEngine;

/// <summary>
/// A time in seconds shown as minutes, seconds and hundredths ("01:23:45"), or from an hour on as hours,
/// minutes and seconds ("06:47:45"), in the digit pictures
/// of the time prefab with its split picture between the groups; without a time prefab it is
/// written as text.
/// </summary>
[Serializable]
public class UiTimeCount : UiNumber
{
    public UiTimePrefab _TimePrefab;

    private float mTime;

    public UiTimeCount()
    {
        _Text = Format(0f);
    }

    public UiTimeCount(UiTimeCount other)
        : base(other)
    {
        _TimePrefab = other._TimePrefab;
        mTime = other.mTime;
    }

    public override void Init()
    {
        SetText(Format(mTime));
    }

    public virtual void SetTime(float time)
    {
        mTime = time;
        SetText(Format(mTime));
    }

    public virtual float GetTime()
    {
        return mTime;
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
            return;
        if (_TimePrefab)
            DrawDigits(_TimePrefab, _Text);
        else
            DrawText(GetRect(), _Text);
    }

    /// <summary>
    /// Negative times show as zero; 83.456 s gives "01:23:45"; 24465 s gives "06:47:45". The race's
    /// not-finished mark (5999.99 s) reads as the longest race time, "99:59:99".
    /// </summary>
    private static string Format(float time)
    {
        if (time < 0)
            time = 0;
        int hundredths = (int)(time * 100f);
        if (time >= 3600f && time != 5999.99f)
            return string.Format("{0:00}:{1:00}:{2:00}", hundredths / 360000, hundredths / 6000 % 60, hundredths / 100 % 60);
        int minutes = hundredths / 6000;
        int seconds = hundredths / 100 % 60;
        return string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths % 100);
    }

    public override void Main()
    {
    }
}
