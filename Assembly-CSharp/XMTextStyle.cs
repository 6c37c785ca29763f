using System;
using UnityEngine;

/// <summary>
/// A text style in which each attribute may be unset (null). Resolving it against lower styles
/// takes every attribute from the first style, in priority order, that sets it.
/// </summary>
[Serializable]
public class XMTextStyle
{
    XMSFontSize mXMSFontSize;
    XMSFontStyle mXMSFontStyle;
    XMSFont mXMSFont;
    XMSColor mXMSColor;
    XMSTextShadow mXMSTextShadow;
    XMSTextEdge mXMSTextEdge;
    XMTextUnderline mXMTextUnderline;

    public XMTextStyle()
    {
        mXMSFontSize = null;
        mXMSFontStyle = null;
        mXMSFont = null;
        mXMSColor = null;
        mXMSTextShadow = null;
        mXMSTextEdge = null;
        mXMTextUnderline = null;
    }

    /// <summary>
    /// A style that sets no attribute counts as empty.
    /// </summary>
    public static bool IsNullOrEmpty(XMTextStyle style)
    {
        if (style == null) return true;

        return (style.mXMSFontSize == null && style.mXMSFontStyle == null && style.mXMSFont == null &&
                style.mXMSColor == null && style.mXMSTextShadow == null && style.mXMSTextEdge == null &&
                style.mXMTextUnderline == null);
    }

    public virtual void SetFontSize(int size)
    {
        if (mXMSFontSize == null) mXMSFontSize = new XMSFontSize();
        mXMSFontSize.SetSize(size);
    }

    public virtual void SetFontStyle(FontStyle fontStyle)
    {
        if (mXMSFontStyle == null) mXMSFontStyle = new XMSFontStyle();
        mXMSFontStyle.SetStyle(fontStyle);
    }

    public virtual void SetFont(Font font)
    {
        if (mXMSFont == null) mXMSFont = new XMSFont();
        mXMSFont.SetFont(font);
    }

    public virtual void SetColor(Color color)
    {
        if (mXMSColor == null) mXMSColor = new XMSColor();
        mXMSColor.SetColor(color);
    }

    public virtual void SetUseShadow(bool use)
    {
        if (mXMSTextShadow == null) mXMSTextShadow = new XMSTextShadow();
        mXMSTextShadow.SetUse(use);
    }

    public virtual void SetShadow(Color color)
    {
        if (mXMSTextShadow == null) mXMSTextShadow = new XMSTextShadow();
        mXMSTextShadow.SetColor(color);
    }

    public virtual void SetUseEdge(bool use)
    {
        if (mXMSTextEdge == null) mXMSTextEdge = new XMSTextEdge();
        mXMSTextEdge.SetUse(use);
    }

    public virtual void SetEdge(Color color)
    {
        if (mXMSTextEdge == null) mXMSTextEdge = new XMSTextEdge();
        mXMSTextEdge.SetColor(color);
    }

    public virtual void SetUseUnderline(bool use)
    {
        if (mXMTextUnderline == null) mXMTextUnderline = new XMTextUnderline();
        mXMTextUnderline.SetUse(use);
    }

    public virtual void SetUnderline(Color color)
    {
        if (mXMTextUnderline == null) mXMTextUnderline = new XMTextUnderline();
        mXMTextUnderline.SetColor(color);
    }

    /// <summary>
    /// This style alone, unset attributes keeping the draw style's defaults.
    /// </summary>
    public virtual UIDrawTexFontStyle ToUIDrawTexFontStyle()
    {
        return GetUIDrawTexFontStyle();
    }

    /// <summary>
    /// This style over the lower styles, given from the highest priority down; null entries are
    /// skipped.
    /// </summary>
    public virtual UIDrawTexFontStyle GetUIDrawTexFontStyle(params XMTextStyle[] lowerStyles)
    {
        UIDrawTexFontStyle result = new UIDrawTexFontStyle();

        // 从最低优先级开始, 高优先级的覆盖低优先级的
        for (int i = lowerStyles.Length - 1; i >= 0; --i)
        {
            if (lowerStyles[i] != null) lowerStyles[i].ApplyTo(result);
        }
        ApplyTo(result);

        return result;
    }

    private void ApplyTo(UIDrawTexFontStyle drawStyle)
    {
        // Size 0 means no size set, so it leaves a lower style's size in place.
        if (mXMSFontSize != null && mXMSFontSize.GetSize() > 0) drawStyle.SetFontSize(mXMSFontSize.GetSize());
        if (mXMSFontStyle != null) drawStyle.SetFontStyle(mXMSFontStyle.GetStyle());
        if (mXMSFont != null)
        {
            if (!string.IsNullOrEmpty(mXMSFont.GetFontName())) drawStyle.SetFontName(mXMSFont.GetFontName());
            if (mXMSFont.GetFont() != null) drawStyle.SetFont(mXMSFont.GetFont());
        }
        if (mXMSColor != null) drawStyle.SetColor(mXMSColor.GetColor());
        if (mXMSTextShadow != null)
        {
            drawStyle.SetUseShadow(mXMSTextShadow.IsUse());
            drawStyle.SetShadowColor(mXMSTextShadow.GetColor());
        }
        if (mXMSTextEdge != null)
        {
            drawStyle.SetUseEdge(mXMSTextEdge.IsUse());
            drawStyle.SetEdgeColor(mXMSTextEdge.GetColor());
        }
        if (mXMTextUnderline != null)
        {
            // A clear underline colour is no colour: a lower style's colour stays, and with none
            // the underline takes the text colour.
            drawStyle.SetUseUnderline(mXMTextUnderline.IsUse());
            if (mXMTextUnderline.GetColor() != Color.clear) drawStyle.SetUnderlineColor(mXMTextUnderline.GetColor());
        }
    }
}
