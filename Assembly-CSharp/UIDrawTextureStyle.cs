using System;

/// <summary>
/// A resolved texture look for UIDraw: how the texture fills its rect, where it sits when it does
/// not fill it, and whether it is alpha blended (decided by the texture itself when auto).
/// </summary>
[Serializable]
public class UIDrawTextureStyle
{
    EUITexDrawType mDrawType;
    EUITexAlign_H mAlignHorizontal;
    EUITexAlign_V mAlignVertical;
    bool mAutoAlphaBlend;
    bool mAlphaBlend;

    public UIDrawTextureStyle()
    {
        mDrawType = EUITexDrawType.Stretch;
        mAlignHorizontal = EUITexAlign_H.Left;
        mAlignVertical = EUITexAlign_V.Top;
        mAutoAlphaBlend = true;
        mAlphaBlend = true;
    }

    public virtual EUITexDrawType GetDrawType() { return mDrawType; }
    public virtual void SetDrawType(EUITexDrawType drawType) { mDrawType = drawType; }

    public virtual EUITexAlign_H GetAlignHorizontal() { return mAlignHorizontal; }
    public virtual void SetAlignHorizontal(EUITexAlign_H align) { mAlignHorizontal = align; }

    public virtual EUITexAlign_V GetAlignVertical() { return mAlignVertical; }
    public virtual void SetAlignVertical(EUITexAlign_V align) { mAlignVertical = align; }

    public virtual bool IsAutoAlphaBlend() { return mAutoAlphaBlend; }
    public virtual void SetAutoAlphaBlend(bool auto) { mAutoAlphaBlend = auto; }

    public virtual bool IsAlphaBlend() { return mAlphaBlend; }
    public virtual void SetAlphaBlend(bool alphaBlend) { mAlphaBlend = alphaBlend; }
}
