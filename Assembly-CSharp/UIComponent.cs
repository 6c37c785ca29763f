/*
 * Serializable UI component whose lifecycle hooks do nothing; OnValid returns false, so a plain
 * instance reports invalid until a subclass overrides it.
 */
using System;
using UnityEngine;

[Serializable]
public class UIComponent : UIComponentBase
{
    public UIComponent()
    {
    }

    public UIComponent(UIComponent other)
    {
    }

    protected override void OnInit()
    {
    }

    protected override void OnInitRes()
    {
    }

    protected override bool OnValid()
    {
        return false;
    }

    protected override void OnBeforeDestroy()
    {
    }

    public override void Main()
    {
    }
}
