/*
 * Holds a text look as public serialized fields, with getters for all of them and a setter only
 * for the main colour. The defaults give white text with shadow, edge and underline all off, and
 * black shadow and edge colours.
 */
using System;
using UnityEngine;

/// <summary>
/// A control's text look: colour, and shadow, edge and underline each switched on apart.
/// </summary>
[Serializable]
public class UITextStyle
{
    public Color _Color = Color.white;
    public bool _UseShadow = false;
    public Color _ShadowColor = Color.black;
    public bool _UseEdge = false;
    public Color _EdgeColor = Color.black;
    public bool _UseUnderline = false;

    public UITextStyle()
    {
    }

    /// <summary>
    /// Color is a struct, so copying the fields leaves this style independent of other afterwards;
    /// a null other throws.
    /// </summary>
    public UITextStyle(UITextStyle other)
    {
        _Color = other._Color;
        _UseShadow = other._UseShadow;
        _ShadowColor = other._ShadowColor;
        _UseEdge = other._UseEdge;
        _EdgeColor = other._EdgeColor;
        _UseUnderline = other._UseUnderline;
    }

    public virtual Color GetColor() { return _Color; }
    public virtual void SetColor(Color color) { _Color = color; }

    public virtual bool IsUseShadow() { return _UseShadow; }
    public virtual Color GetShadowColor() { return _ShadowColor; }

    public virtual bool IsUseEdge() { return _UseEdge; }
    public virtual Color GetEdgeColor() { return _EdgeColor; }

    public virtual bool IsUseUnderline() { return _UseUnderline; }
}
