using System;
using UnityEngine;

/// <summary>
/// What a text button's hover or press state changes from its normal look: colour, shadow, edge,
/// underline and a move or grow of its area. Unset parts stay null and keep the normal look.
/// </summary>
[Serializable]
public class XMTextBtnModStyle
{
    public XMSColor mXMSBeColor;
    public XMSTextShadow mXMSBeShadow;
    public XMSTextEdge mXMSBeEdge;
    public XMTextUnderline mXMSBeUnderline;
    public XMSBeTransform mXMSBeTransform;

    public XMTextBtnModStyle()
    {
        mXMSBeColor = null;
        mXMSBeShadow = null;
        mXMSBeEdge = null;
        mXMSBeUnderline = null;
        mXMSBeTransform = null;
    }

    public virtual void SetBeColor(Color color)
    {
        if (mXMSBeColor == null) mXMSBeColor = new XMSColor();
        mXMSBeColor.SetColor(color);
    }

    public virtual void SetBeUseShadow(bool use)
    {
        if (mXMSBeShadow == null) mXMSBeShadow = new XMSTextShadow();
        mXMSBeShadow.SetUse(use);
    }

    public virtual void SetBeShadow(Color color)
    {
        if (mXMSBeShadow == null) mXMSBeShadow = new XMSTextShadow();
        mXMSBeShadow.SetColor(color);
    }

    public virtual void SetBeUseEdge(bool use)
    {
        if (mXMSBeEdge == null) mXMSBeEdge = new XMSTextEdge();
        mXMSBeEdge.SetUse(use);
    }

    public virtual void SetBeEdge(Color color)
    {
        if (mXMSBeEdge == null) mXMSBeEdge = new XMSTextEdge();
        mXMSBeEdge.SetColor(color);
    }

    public virtual void SetBeUseUnderline(bool use)
    {
        if (mXMSBeUnderline == null) mXMSBeUnderline = new XMTextUnderline();
        mXMSBeUnderline.SetUse(use);
    }

    public virtual void SetBeUnderline(Color color)
    {
        if (mXMSBeUnderline == null) mXMSBeUnderline = new XMTextUnderline();
        mXMSBeUnderline.SetColor(color);
    }

    public virtual void SetBeTransform(XMSBeTransform.EType type, int horizontalDelta, int verticalDelta)
    {
        if (mXMSBeTransform == null) mXMSBeTransform = new XMSBeTransform();
        mXMSBeTransform.SetTrfmType(type);
        mXMSBeTransform.SetHorizontalDelta(horizontalDelta);
        mXMSBeTransform.SetVerticalDelta(verticalDelta);
    }

    /// <summary>
    /// The text style made of the set parts only; the transform is not a text attribute and is
    /// read from mXMSBeTransform by the button.
    /// </summary>
    public virtual XMTextStyle ToXMTextStyle()
    {
        XMTextStyle style = new XMTextStyle();

        if (mXMSBeColor != null) style.SetColor(mXMSBeColor.GetColor());
        if (mXMSBeShadow != null)
        {
            style.SetUseShadow(mXMSBeShadow.IsUse());
            style.SetShadow(mXMSBeShadow.GetColor());
        }
        if (mXMSBeEdge != null)
        {
            style.SetUseEdge(mXMSBeEdge.IsUse());
            style.SetEdge(mXMSBeEdge.GetColor());
        }
        if (mXMSBeUnderline != null)
        {
            style.SetUseUnderline(mXMSBeUnderline.IsUse());
            style.SetUnderline(mXMSBeUnderline.GetColor());
        }

        return style;
    }
}
