/*
 * A button that carries a child box drawn inside the button's own rect. The box's texture is
 * replaced by the special texture for mTelSpecTextureId whenever the special-texture singleton
 * returns one for that id.
 */
using System;
using UnityEngine;

[Serializable]
public class UiBoxButton : UiButton
{
    public UiBox mBox;
    public int mTelSpecTextureId;

    public UiBoxButton()
    {
        mBox = new UiBox();
    }

    public UiBoxButton(UiBoxButton other)
        : base((UiButton)other)
    {
        // Builds a new box from the other button's box instead of sharing it.
        mBox = new UiBox(other.mBox);
    }

    public override void CreateChild()
    {
        AddChild(mBox);
        Texture2D texture2D = Singleton<UiTelSpecialTexturePrefab>.Instance().GetTelSpecialTexture(mTelSpecTextureId);
        if (texture2D != null)
        {
            mBox.SetTexture(texture2D);
        }
    }

    public virtual void SetBoxTexture(Texture2D tex)
    {
        Texture2D telSpecialTexture = Singleton<UiTelSpecialTexturePrefab>.Instance().GetTelSpecialTexture(mTelSpecTextureId);
        if (telSpecialTexture != null)
        {
            mBox.SetTexture(telSpecialTexture);
        }
        else
        {
            mBox.SetTexture(tex);
        }
    }

    protected override void Draw(UiRenderState renderState)
    {
        base.Draw(renderState);
        Rect rect = GetRect();
        // The group makes the box's coordinates relative to the button's rect, and the box is
        // drawn after the button so it sits on top.
        GUI.BeginGroup(rect);
        mBox.Render(renderState);
        GUI.EndGroup();
    }

    public override void Main()
    {
    }
}
