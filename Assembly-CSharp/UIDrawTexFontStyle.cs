using System;
using UnityEngine;

/// <summary>
/// A resolved text look for UIDraw: font, size and style, colour, and shadow, edge and underline
/// with their colours. An underline colour left clear takes the text colour.
/// </summary>
[Serializable]
public class UIDrawTexFontStyle
{
    string mFontName;
    Font mFont;
    int mFontSize;
    FontStyle mFontStyle;
    Color mColor;
    bool mUseShadow;
    Color mShadowColor;
    bool mUseEdge;
    Color mEdgeColor;
    bool mUseUnderline;
    Color mUnderlineColor;

    public UIDrawTexFontStyle()
    {
        mFontName = string.Empty;
        mFont = null;
        // Zero is the engine's default size.
        mFontSize = 0;
        mFontStyle = FontStyle.Normal;
        mColor = Color.white;
        mUseShadow = false;
        mShadowColor = Color.black;
        mUseEdge = false;
        mEdgeColor = Color.black;
        mUseUnderline = false;
        mUnderlineColor = Color.clear;
    }

    public virtual string GetFontName() { return mFontName; }
    public virtual void SetFontName(string fontName) { mFontName = fontName; }

    public virtual Font GetFont() { return mFont; }
    public virtual void SetFont(Font font) { mFont = font; }

    public virtual int GetFontSize() { return mFontSize; }
    public virtual void SetFontSize(int size) { mFontSize = size; }

    public virtual FontStyle GetFontStyle() { return mFontStyle; }
    public virtual void SetFontStyle(FontStyle fontStyle) { mFontStyle = fontStyle; }

    public virtual Color GetColor() { return mColor; }
    public virtual void SetColor(Color color) { mColor = color; }

    public virtual bool IsUseShadow() { return mUseShadow; }
    public virtual void SetUseShadow(bool use) { mUseShadow = use; }
    public virtual Color GetShadowColor() { return mShadowColor; }
    public virtual void SetShadowColor(Color color) { mShadowColor = color; }

    public virtual bool IsUseEdge() { return mUseEdge; }
    public virtual void SetUseEdge(bool use) { mUseEdge = use; }
    public virtual Color GetEdgeColor() { return mEdgeColor; }
    public virtual void SetEdgeColor(Color color) { mEdgeColor = color; }

    public virtual bool IsUseUnderline() { return mUseUnderline; }
    public virtual void SetUseUnderline(bool use) { mUseUnderline = use; }
    public virtual Color GetUnderlineColor() { return mUnderlineColor == Color.clear ? mColor : mUnderlineColor; }
    public virtual void SetUnderlineColor(Color color) { mUnderlineColor = color; }

    /// <summary>
    /// True when text in the other style can take more room than in this one: another font, a
    /// bigger size, or bold or italic that this style lacks.
    /// </summary>
    public virtual bool IsNeedExtendDrawRect(UIDrawTexFontStyle other)
    {
        if (other == null) return false;

        if (other.mFont != mFont || other.mFontName != mFontName) return true;
        if (other.mFontSize > mFontSize) return true;
        if (IsBold(other.mFontStyle) && !IsBold(mFontStyle)) return true;
        if (IsItalic(other.mFontStyle) && !IsItalic(mFontStyle)) return true;

        return false;
    }

    public static bool IsBold(FontStyle fontStyle)
    {
        return (fontStyle == FontStyle.Bold || fontStyle == FontStyle.BoldAndItalic);
    }

    public static bool IsItalic(FontStyle fontStyle)
    {
        return (fontStyle == FontStyle.Italic || fontStyle == FontStyle.BoldAndItalic);
    }
}
