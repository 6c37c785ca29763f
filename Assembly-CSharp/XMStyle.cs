/*
 * Small style value holders that share the XMStyleAttrBase base: font size, font style, font name
 * with an optional Font, color, and on/off-plus-color options for shadow, edge and underline. Each
 * one only stores a value behind get and set methods and does not validate or apply it.
 */
using UnityEngine;

//class XMSFontSize
[System.Serializable]
public class XMSFontSize : XMStyleAttrBase
{
    int mFontSize;

    public XMSFontSize()
    {
        // The size starts at 0, and SetSize stores any int, including a negative one, unchecked.
        mFontSize = 0;
    }

    public virtual int GetSize()
    {
        return mFontSize;
    }

    public virtual void SetSize( int size )
    {
        mFontSize = size;
    }
}

//class XMSFontStyle
[System.Serializable]
public class XMSFontStyle : XMStyleAttrBase
{
    FontStyle mFontStyle;

    public XMSFontStyle()
    {
        // The style defaults to Normal, which is neither bold nor italic.
        mFontStyle = FontStyle.Normal;
    }

    public virtual FontStyle GetStyle()
    {
        return mFontStyle;
    }

    public virtual void SetStyle( FontStyle fontStyle )
    {
        mFontStyle = fontStyle;
    }
}

//class XMSFont
[System.Serializable]
public class XMSFont : XMStyleAttrBase
{
    string mFontName;
    /// <summary>
    /// The name and the Font are set separately and nothing keeps them in step, so a holder may
    /// have a name with a null Font.
    /// </summary>
    Font mFont;

    public XMSFont()
    {
        mFontName = string.Empty;
        mFont = null;
    }

    public virtual string GetFontName()
    {
        return mFontName;
    }

    public virtual void SetFontName( string fontName )
    {
        mFontName = fontName;
    }

    public virtual Font GetFont()
    {
        return mFont;
    }

    public virtual void SetFont( Font font )
    {
        mFont = font;
    }
}

//class XMSColor
[System.Serializable]
public class XMSColor : XMStyleAttrBase
{
    Color mColor;

    public XMSColor()
    {
        // Color.clear is fully transparent black, (0, 0, 0, 0).
        mColor = Color.clear;
    }

    public virtual Color GetColor()
    {
        return mColor;
    }

    public virtual void SetColor( Color color )
    {
        mColor = color;
    }
}

// class XMSTextShadow
[System.Serializable]
public class XMSTextShadow : XMStyleAttrBase
{
    bool mUse;
    Color mColor;

    public XMSTextShadow()
    {
        // The shadow is off by default. SetUse(false) keeps the stored color, so turning the
        // shadow back on restores it.
        mUse = false;
        mColor = Color.clear;
    }

    public virtual bool IsUse()
    {
        return mUse;
    }

    public virtual void SetUse( bool use )
    {
        mUse = use;	
    }

    public virtual Color GetColor()
    {
        return mColor;
    }

    public virtual void SetColor( Color color )
    {
        mColor = color;
    }
};

//class XMSTextEdge
[System.Serializable]
public class XMSTextEdge : XMStyleAttrBase
{
    bool mUse;
    Color mColor;

    public XMSTextEdge()
    {
        // The edge works like the shadow: it starts off with a clear color, and its flag and color
        // change independently.
        mUse = false;
        mColor = Color.clear;
    }

    public virtual bool IsUse()
    {
        return mUse;
    }

    public virtual void SetUse( bool use )
    {
        mUse = use;
    }

    public virtual Color GetColor()
    {
        return mColor;
    }

    public virtual void SetColor( Color color )
    {
        mColor = color;
    }
}

//class XMTextUnderline
[System.Serializable]
public class XMTextUnderline : XMStyleAttrBase
{
    bool mUse;
    Color mColor;

    public XMTextUnderline()
    {
        // The underline starts off with a clear color; switching it on without setting a color
        // keeps that transparent color.
        mUse = false;
        mColor = Color.clear;
    }

    public virtual bool IsUse()
    {
        return mUse;
    }

    public virtual void SetUse( bool use )
    {
        mUse = use;
    }

    public virtual Color GetColor()
    {
        return mColor;
    }

    public virtual void SetColor( Color color )
    {
        mColor = color;
    }
}
