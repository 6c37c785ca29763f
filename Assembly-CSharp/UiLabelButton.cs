using System;
using UnityEngine;

/// <summary>
/// A button with a text on it; the text is the label mContext, drawn over the button's picture.
/// </summary>
[Serializable]
public class UiLabelButton : UiButton
{
    public UiLabel mContext = new UiLabel();

    public UiLabelButton()
    {
    }

    public UiLabelButton(UiLabelButton other)
        : base(other)
    {
        mContext = new UiLabel(other.mContext);
    }

    public override void CreateChild()
    {
        AddChild(mContext);
    }

    public virtual void SetText(string text)
    {
        mContext.SetText(text);
    }

    protected override void Draw(UiRenderState renderState)
    {
        base.Draw(renderState);
        // The label sits in the button's local space.
        GUI.BeginGroup(GetRect());
        mContext.Render(renderState);
        GUI.EndGroup();
    }

    public override void Main()
    {
    }
}
