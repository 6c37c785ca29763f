using System;

/// <summary>
/// A control's texture alpha setting: with _IsForce, _AlphaBlend decides blending; without it the
/// texture decides.
/// </summary>
[Serializable]
public class UITexAlphaSetting
{
    public bool _IsForce = false;
    public bool _AlphaBlend = true;

    public UITexAlphaSetting()
    {
    }

    public UITexAlphaSetting(UITexAlphaSetting other)
    {
        _IsForce = other._IsForce;
        _AlphaBlend = other._AlphaBlend;
    }
}
