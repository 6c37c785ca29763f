/*
 * A box that animates its alpha while it is visible. Every _TimeInterval seconds, Flash mode
 * toggles alpha between 0 and 1, and Fade mode eases alpha toward _MoveTargetAlpha and then
 * reverses the target. Tick accumulates time and calls DoChange each time an interval completes.
 * Reset restarts the cycle fully opaque.
 */
using System;
using UnityEngine;

[Serializable]
public class UiAnimBox : UiBox
{
    public float _TimeInterval;

    public EANIM_BOX_TYPE _AnimType;

    public float _MoveTargetAlpha;

    private float _TimePass;

    public UiAnimBox()
    {
    }

    public UiAnimBox(UiAnimBox other)
        : base((UiBox)other)
    {
        _MoveTargetAlpha = other._MoveTargetAlpha;
        _TimeInterval = other._TimeInterval;
        _AnimType = other._AnimType;
    }

    public virtual void Reset()
    {
        _TimePass = 0f;
        SetAlpha(1f);
    }

    public override void Tick(float deltaTime)
    {
        if (IsVisible())
        {
            _TimePass += deltaTime;
            if (EANIM_BOX_TYPE.Fade == _AnimType)
            {
                // t reaches 1 when the interval ends, and Lerp clamps t, so alpha lands exactly on
                // the target just before DoChange reverses it.
                _Alpha = Mathf.Lerp(_Alpha, _MoveTargetAlpha, _TimePass / _TimeInterval);
            }
            if (!(_TimePass < _TimeInterval))
            {
                DoChange();
                _TimePass = 0f;
            }
        }
    }

    private void DoChange()
    {
        EANIM_BOX_TYPE eANIM_BOX_TYPE = _AnimType;
        if (eANIM_BOX_TYPE == EANIM_BOX_TYPE.Flash)
        {
            SetAlpha(_Alpha > 0f ? 0f : 1f);
        }
        else if (eANIM_BOX_TYPE == EANIM_BOX_TYPE.Fade)
        {
            _MoveTargetAlpha = ((!(_Alpha > 0f)) ? 1f : 0f);
        }
    }

    public override void Main()
    {
    }
}
