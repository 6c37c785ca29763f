/*
 * Resolves texture draw settings in layers. Each attribute is stored with a flag saying whether it
 * was set. GetUIDrawTextureStyle starts from a new UIDrawTextureStyle and applies the lower styles
 * from lowest priority up, then this style. Each ApplyTo writes only flagged attributes, so a
 * higher layer overwrites a lower one, and attributes no layer sets keep the result's own
 * defaults.
 */
using System;

/// <summary>
/// A texture draw style in which each attribute may be unset; resolved like XMTextStyle, each
/// attribute from the first style in priority order that sets it.
/// </summary>
[Serializable]
public class XMTextureStyle
{
    /// <summary>
    /// The constructor values are never applied unless the matching flag is set.
    /// </summary>
    bool mHasDrawType;
    EUITexDrawType mDrawType;
    bool mHasAlignHorizontal;
    EUITexAlign_H mAlignHorizontal;
    bool mHasAlignVertical;
    EUITexAlign_V mAlignVertical;
    bool mHasAutoAlphaBlend;
    bool mAutoAlphaBlend;
    bool mHasAlphaBlend;
    bool mAlphaBlend;

    public XMTextureStyle()
    {
        mHasDrawType = false;
        mDrawType = EUITexDrawType.Normal;
        mHasAlignHorizontal = false;
        mAlignHorizontal = EUITexAlign_H.Left;
        mHasAlignVertical = false;
        mAlignVertical = EUITexAlign_V.Top;
        mHasAutoAlphaBlend = false;
        mAutoAlphaBlend = true;
        mHasAlphaBlend = false;
        mAlphaBlend = true;
    }

    /// <summary>
    /// Setting an attribute flags it even when the value equals the default, so it still overrides
    /// lower styles.
    /// </summary>
    public virtual void SetDrawType(EUITexDrawType drawType) { mDrawType = drawType; mHasDrawType = true; }
    public virtual void SetAlignHorizontal(EUITexAlign_H align) { mAlignHorizontal = align; mHasAlignHorizontal = true; }
    public virtual void SetAlignVertical(EUITexAlign_V align) { mAlignVertical = align; mHasAlignVertical = true; }
    public virtual void SetAutoAlphaBlend(bool auto) { mAutoAlphaBlend = auto; mHasAutoAlphaBlend = true; }
    public virtual void SetAlphaBlend(bool alphaBlend) { mAlphaBlend = alphaBlend; mHasAlphaBlend = true; }

    public virtual UIDrawTextureStyle ToUIDrawTextureStyle()
    {
        // The params array is empty here, so only this style is applied.
        return GetUIDrawTextureStyle();
    }

    /// <summary>
    /// This style over the lower styles, given from the highest priority down; null entries are
    /// skipped.
    /// </summary>
    public virtual UIDrawTextureStyle GetUIDrawTextureStyle(params XMTextureStyle[] lowerStyles)
    {
        UIDrawTextureStyle result = new UIDrawTextureStyle();

        // For GetUIDrawTextureStyle(a, b) the order is b, a, this, so an attribute set in both a
        // and this ends up with this style's value.
        for (int i = lowerStyles.Length - 1; i >= 0; --i)
        {
            if (lowerStyles[i] != null) lowerStyles[i].ApplyTo(result);
        }
        ApplyTo(result);

        return result;
    }

    private void ApplyTo(UIDrawTextureStyle drawStyle)
    {
        if (mHasDrawType) drawStyle.SetDrawType(mDrawType);
        if (mHasAlignHorizontal) drawStyle.SetAlignHorizontal(mAlignHorizontal);
        if (mHasAlignVertical) drawStyle.SetAlignVertical(mAlignVertical);
        if (mHasAutoAlphaBlend) drawStyle.SetAutoAlphaBlend(mAutoAlphaBlend);
        if (mHasAlphaBlend) drawStyle.SetAlphaBlend(mAlphaBlend);
    }
}
