using System;

/// <summary>
/// A control's texture draw setting: how the texture fills the rect and where it sits in it.
/// </summary>
[Serializable]
public class UITexDrawType
{
    public EUITexDrawType _DrawType = EUITexDrawType.Stretch;
    public EUITexAlign_H _TexAlignHorizontal = EUITexAlign_H.Left;
    public EUITexAlign_V _TexAlignVertical = EUITexAlign_V.Top;

    public UITexDrawType()
    {
    }

    public UITexDrawType(UITexDrawType other)
    {
        _DrawType = other._DrawType;
        _TexAlignHorizontal = other._TexAlignHorizontal;
        _TexAlignVertical = other._TexAlignVertical;
    }
}
