/*
 * Font settings held as a Unity Font asset plus a size and a style, exposed through overridden get
 * and set accessors that read and write the public fields directly. The lifecycle hooks do
 * nothing, and OnValid returns true, so an instance counts as valid even with no font assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class UIFont : UIComponent
{
    public int _FontSize;

    public FontStyle _FontStyle;

    public UnityEngine.Font _Font;

    public UIFont()
    {
        _FontSize = 0;
        _FontStyle = FontStyle.Normal;
        _Font = null;
    }

    /// <summary>
    /// Copies the Font reference, so both instances point at the same font asset.
    /// </summary>
    public UIFont(UIFont other)
    {
        _FontSize = other._FontSize;
        _FontStyle = other._FontStyle;
        _Font = other._Font;
    }

    public override int GetFontSize()
    {
        return _FontSize;
    }

    public override void SetFontSize(int size)
    {
        _FontSize = size;
    }

    public override UnityEngine.Font GetFont()
    {
        return _Font;
    }

    public override void SetFont(UnityEngine.Font font)
    {
        _Font = font;
    }

    public override FontStyle GetFontStyle()
    {
        return _FontStyle;
    }

    public override void SetFontStyle(FontStyle fontStyle)
    {
        _FontStyle = fontStyle;
    }

    protected override void OnInitRes()
    {
    }

    protected override bool OnValid()
    {
        return true;
    }

    protected override void OnBeforeDestroy()
    {
    }

    public override void Main()
    {
    }
}
