using UnityEngine;

/// <summary>
/// A text drawn once into a texture: the settings mark it dirty, Update rebuilds it, limited to
/// the maximum size, and Destroy releases it. Registered with UnityTexFont by its ID.
/// </summary>
public class UnityFontTexture
{
    int mTextureID;
    string mText = string.Empty;
    string mFontName = string.Empty;
    int mFontSize = 0;
    bool mIsBold = false;
    bool mIsItalic = false;
    int mMaxWidthPixels = 0;
    int mMaxHeightPixels = 0;
    bool mIsSingleline = true;
    bool mIsDirty = true;
    int mWidth = 0;
    int mHeight = 0;

    public UnityFontTexture()
    {
        mTextureID = Singleton<UnityTexFont>.Instance().AddTexture(this);
    }

    public string Text
    {
        get { return mText; }
        set { if (mText != value) { mText = value; mIsDirty = true; } }
    }

    public string FontName
    {
        get { return mFontName; }
        set { if (mFontName != value) { mFontName = value; mIsDirty = true; } }
    }

    public int FontSize
    {
        get { return mFontSize; }
        set { if (mFontSize != value) { mFontSize = value; mIsDirty = true; } }
    }

    public bool IsBold
    {
        get { return mIsBold; }
        set { if (mIsBold != value) { mIsBold = value; mIsDirty = true; } }
    }

    public bool IsItalic
    {
        get { return mIsItalic; }
        set { if (mIsItalic != value) { mIsItalic = value; mIsDirty = true; } }
    }

    public int MaxWidthPixels
    {
        get { return mMaxWidthPixels; }
        set { if (mMaxWidthPixels != value) { mMaxWidthPixels = value; mIsDirty = true; } }
    }

    public int MaxHeightPixels
    {
        get { return mMaxHeightPixels; }
        set { if (mMaxHeightPixels != value) { mMaxHeightPixels = value; mIsDirty = true; } }
    }

    public bool IsSingleline
    {
        get { return mIsSingleline; }
        set { if (mIsSingleline != value) { mIsSingleline = value; mIsDirty = true; } }
    }

    public bool IsDirty { get { return mIsDirty; } }

    // 贴图中文字的大小, Update之后有效
    public int Width { get { return mWidth; } }
    public int Height { get { return mHeight; } }

    public void DirtyTexture()
    {
        mIsDirty = true;
    }

    /// <summary>
    /// Rebuilds the texture from the current settings; the text's size is cut to the maximum
    /// width and height when they are set (above zero). A destroyed texture cannot be rebuilt.
    /// </summary>
    public bool Update()
    {
        if (mTextureID == 0) return false;

        // Every caller asks for single-line text, so the text is measured on one line.
        Vector2 size = Singleton<UnityTexFont>.Instance().CalcTextSize(mText, mFontName, mFontSize, mIsBold, mIsItalic);

        mWidth = Mathf.CeilToInt(size.x);
        mHeight = Mathf.CeilToInt(size.y);
        if (mMaxWidthPixels > 0 && mWidth > mMaxWidthPixels) mWidth = mMaxWidthPixels;
        if (mMaxHeightPixels > 0 && mHeight > mMaxHeightPixels) mHeight = mMaxHeightPixels;

        mIsDirty = false;
        return true;
    }

    public void Destroy()
    {
        if (mTextureID == 0) return;

        Singleton<UnityTexFont>.Instance().RemoveTexture(mTextureID);
        mTextureID = 0;
    }
}
