using System;

/// <summary>
/// How a text button's area changes in one state: moved by the two deltas, or grown by them on
/// each side.
/// </summary>
[Serializable]
public class XMSBeTransform : XMStyleAttrBase
{
    [Serializable]
    public enum EType
    {
        Move,           // 平移
        Scale,          // 向四周扩大
    }

    EType mTrfmType;
    int mHorizontalDelta;
    int mVerticalDelta;

    public XMSBeTransform()
    {
        mTrfmType = EType.Move;
        mHorizontalDelta = 0;
        mVerticalDelta = 0;
    }

    public virtual EType GetTrfmType() { return mTrfmType; }
    public virtual void SetTrfmType(EType type) { mTrfmType = type; }

    public virtual int GetHorizontalDelta() { return mHorizontalDelta; }
    public virtual void SetHorizontalDelta(int delta) { mHorizontalDelta = delta; }

    public virtual int GetVerticalDelta() { return mVerticalDelta; }
    public virtual void SetVerticalDelta(int delta) { mVerticalDelta = delta; }
}
