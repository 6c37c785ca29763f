/*
 * Animates a label's text colour from mStartColor to mEndColor over mTimeInterval seconds while it
 * is visible, optionally fading the text, edge and shadow alpha to zero. At the end of a run it
 * either hides the label or restarts the run.
 */
using UnityEngine;

[System.Serializable]
public class UiAnimLabel : UiLabel {
    public Color mStartColor;
    public Color mEndColor;
    public float mTimeInterval;
    public bool mIsLoop;
    public bool mAnimFadeOut;
    private float mTimePass;

    public UiAnimLabel() {
        mTimeInterval = 1f;
        mAnimFadeOut = true;
    }

    public override void Tick(float deltaTime) {
        base.Tick(deltaTime);
        if (IsVisible()) {
            mTimePass += deltaTime;
            // The fraction runs from 0 to 1 across the interval. With an interval of 1 and 0.25 s
            // passed, the colour is a quarter of the way to mEndColor and, when fading, every
            // alpha is 0.75, which overrides the lerped colour's own alpha.
            if (mTimePass <= mTimeInterval) {
                _textColor = Color.Lerp(mStartColor, mEndColor, mTimePass / mTimeInterval);
                if (mAnimFadeOut) {
                    _textColor.a = Mathf.Lerp(1, 0, mTimePass / mTimeInterval);
                    _edgeSetting._edgeColor.a = Mathf.Lerp(1, 0, mTimePass / mTimeInterval);
                    _shadowSetting._shadowColor.a = Mathf.Lerp(1, 0, mTimePass / mTimeInterval);
                }
                return;
            }
            if (!mIsLoop) {
                Hide();
                return;
            }
            Reset();
        }
    }

    /// <summary>
    /// Restarts from the start colour and full alpha before showing, so a label hidden at the end
    /// of a run can play again.
    /// </summary>
    public virtual void ResetToShow() {
        Reset();
        Show();
    }

    public virtual void Reset() {
        mTimePass = 0;
        _Alpha = 1;
        _textColor = mStartColor;
        _edgeSetting._edgeColor.a = 1;
        _shadowSetting._shadowColor.a = 1;
    }

    public override void Main() {
    }
}
