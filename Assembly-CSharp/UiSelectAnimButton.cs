using System;
using UnityEngine;

/// <summary>
/// An arrow button that swings to and fro while shown, to draw the eye: it is drawn moved by up to
/// mAnimOffset, going out and back every 2 x mAnimTime seconds.
/// </summary>
[Serializable]
public class UiSelectAnimButton : UiButton
{
    public Vector2 mAnimOffset = new Vector2(10, 0);
    public float mAnimTime = 0.5f;

    private float mTimePass;

    public UiSelectAnimButton()
    {
    }

    public UiSelectAnimButton(UiSelectAnimButton other)
        : base(other)
    {
        mAnimOffset = other.mAnimOffset;
        mAnimTime = other.mAnimTime;
    }

    public override void Tick(float deltaTime)
    {
        mTimePass += deltaTime;
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
            return;
        Texture2D tex = GetStateTexture();
        if (!tex)
            return;
        float factor = Mathf.PingPong(mTimePass, mAnimTime) / mAnimTime;
        Rect rect = GetRect();
        rect.x += mAnimOffset.x * factor;
        rect.y += mAnimOffset.y * factor;
        GUI.DrawTexture(rect, tex, ScaleMode.StretchToFill, true);
    }

    public override void Main()
    {
    }
}
