using System;
using UnityEngine;

/// <summary>
/// Shows a texture that something else renders into, such as a camera's render texture.
/// </summary>
[Serializable]
public class UiRenderBox : UiControl
{
    private Texture mTexture;

    public virtual void SetTexture(Texture tex)
    {
        mTexture = tex;
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
            return;
        if (mTexture)
            GUI.DrawTexture(GetRect(), mTexture, ScaleMode.StretchToFill, true);
    }

    public override void Main()
    {
    }
}
