/*
 * Font settings for a font known only by its name string, together with a size and a style. Of the
 * accessors here, only the style has a setter. OnValid returns true and the other lifecycle hooks
 * do nothing, so an instance counts as valid whatever name it holds.
 */
using System;
using UnityEngine;

[Serializable]
public class UISysFont : UIComponent
{
    public int _FontSize;

    public FontStyle _FontStyle;

    public string _FontName;

    public UISysFont()
    {
        _FontSize = 0;
        _FontStyle = FontStyle.Normal;
        _FontName = string.Empty;
    }

    public UISysFont(UISysFont other)
    {
        _FontSize = other._FontSize;
        _FontStyle = other._FontStyle;
        _FontName = other._FontName;
    }

    public override int GetFontSize()
    {
        return _FontSize;
    }

    public override string GetFontName()
    {
        return _FontName;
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
