using System;
using UnityEngine;

/// <summary>
/// An integer shown in digit pictures cut from the number prefab's strip, left to right from the
/// control's corner; without a number prefab it is written as text in the label's style.
/// </summary>
[Serializable]
public class UiNumber : UiLabel
{
    public UiNumberPrefab _NumberPrefab;

    public int mCurValue;

    public UiNumber()
    {
        _Text = mCurValue.ToString();
    }

    public UiNumber(UiNumber other)
        : base(other)
    {
        _NumberPrefab = other._NumberPrefab;
        mCurValue = other.mCurValue;
    }

    public override void Init()
    {
        SetText(mCurValue.ToString());
    }

    public virtual int GetCurValue()
    {
        return mCurValue;
    }

    public virtual void SetCurValue(int val)
    {
        mCurValue = val;
        SetText(mCurValue.ToString());
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
            return;
        if (_NumberPrefab)
            DrawDigits(_NumberPrefab, _Text);
        else
            DrawText(GetRect(), _Text);
    }

    /// <summary>
    /// Draws the digits of text from the prefab's strip, each the strip's tenth wide with the
    /// prefab's space between; a split prefab puts its split picture for each ':'. A '-' is
    /// skipped, as the strip has no sign.
    /// </summary>
    protected virtual void DrawDigits(UiNumberPrefab prefab, string text)
    {
        Texture2D strip = prefab.GetNumberTexture();
        int digitWidth = prefab.GetNumberWidth();
        int digitHeight = prefab.GetNumberHeight();
        UiTimePrefab timePrefab = prefab as UiTimePrefab;
        float x = GetX();
        float y = GetY();
        for (int i = 0; i < text.Length; ++i)
        {
            char c = text[i];
            if (c >= '0' && c <= '9')
            {
                // Digit d is the d-th tenth of the strip: 7 in a 320 px strip is 224-256.
                Rect uv = new Rect((c - '0') / 10f, 0f, 0.1f, 1f);
                GUI.DrawTextureWithTexCoords(new Rect(x, y, digitWidth, digitHeight), strip, uv, true);
                x += digitWidth + prefab.GetNumberSpace();
            }
            else if (c == ':' && timePrefab)
            {
                x += timePrefab.GetSplitLeftSpace();
                GUI.DrawTexture(new Rect(x, y + timePrefab.GetSplitOffsetY(), timePrefab.GetSplitWidth(), timePrefab.GetSplitHeight()),
                    timePrefab.GetSplitTexture(), ScaleMode.StretchToFill, true);
                x += timePrefab.GetSplitWidth() + timePrefab.GetSplitRightSpace();
            }
        }
    }

    public override void Main()
    {
    }
}
