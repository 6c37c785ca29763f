using System;
using UnityEngine;

/// <summary>
/// A number that rolls to a new value: SetTargetNum starts counting from the shown value to the
/// target, reaching it after mChangeTime seconds.
/// </summary>
[Serializable]
public class UiFloatNumber : UiNumber
{
    public float mChangeTime = 1f;

    private float mTargetValue;
    private float mFloatValue;
    private float mSpeed;

    public UiFloatNumber()
    {
    }

    public UiFloatNumber(UiFloatNumber other)
        : base(other)
    {
        mChangeTime = other.mChangeTime;
    }

    public virtual void SetTargetNum(int target)
    {
        mTargetValue = target;
        mFloatValue = GetCurValue();
        // Units per second, so 0 to 500 over 1 s shows 250 half way.
        mSpeed = (mTargetValue - mFloatValue) / mChangeTime;
    }

    public virtual float GetTargetValue()
    {
        return mTargetValue;
    }

    public override void Tick(float deltaTime)
    {
        if (GetCurValue() == (int)mTargetValue)
            return;
        mFloatValue += mSpeed * deltaTime;
        // Stops on the target instead of running past it.
        if ((mSpeed > 0 && mFloatValue >= mTargetValue) || (mSpeed < 0 && mFloatValue <= mTargetValue) || mSpeed == 0)
            mFloatValue = mTargetValue;
        SetCurValue((int)mFloatValue);
    }

    public override void Main()
    {
    }
}
