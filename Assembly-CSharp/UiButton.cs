using System;
using UnityEngine;

/// <summary>
/// A pressable picture. A press on it sends OnButtonClick to its message target (the page), and
/// the release over it afterwards sends OnButtonUp; both carry the click type, and pages act on
/// ON_UI_BUTTON (a left click). While pressed it shrinks a little around its center, unless
/// mPressScaleAnim is off. A disabled button shows its disabled texture and ignores the mouse.
/// Child controls are decoration: the button takes the mouse over its whole rect.
/// </summary>
[Serializable]
public class UiButton : UiControl
{
    public const int ON_UI_BUTTON = (int)EUM_BtnClickType.LeftClick;

    private const float PRESS_SCALE = 0.9f;

    public Texture2D mTextureNormal;
    public Texture2D mTextureHover;
    public Texture2D mTexturePressed;
    public Texture2D mTextureDisable;
    public bool mPressScaleAnim = true;

    protected bool mIsPressed;
    protected bool mIsHover;

    public UiButton()
    {
    }

    public UiButton(UiButton other)
        : base(other)
    {
        mTextureNormal = other.mTextureNormal;
        mTextureHover = other.mTextureHover;
        mTexturePressed = other.mTexturePressed;
        mTextureDisable = other.mTextureDisable;
        mPressScaleAnim = other.mPressScaleAnim;
    }

    public virtual void SetTextureNormal(Texture2D tex)
    {
        mTextureNormal = tex;
    }

    public virtual Texture2D GetTextureNormal()
    {
        return mTextureNormal;
    }

    public virtual void SetTextureDisable(Texture2D tex)
    {
        mTextureDisable = tex;
    }

    /// <summary>
    /// The texture for the current state; a state without its own texture shows the normal one.
    /// </summary>
    protected virtual Texture2D GetStateTexture()
    {
        if (!IsEnable())
            return mTextureDisable ? mTextureDisable : mTextureNormal;
        if (mIsPressed && mTexturePressed)
            return mTexturePressed;
        if (mIsHover && mTextureHover)
            return mTextureHover;
        return mTextureNormal;
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
            return;
        Texture2D tex = GetStateTexture();
        if (tex)
            GUI.DrawTexture(GetRect(), tex, ScaleMode.StretchToFill, true);
    }

    /// <summary>
    /// Inside a scrolled list the button is drawn moved by the scroll offset, so the hit rect
    /// moves with it.
    /// </summary>
    public override bool PointOnThis(Vector2 point)
    {
        if (!IsVisible())
            return false;
        if (IsPenetrateMouse())
            return false;
        point = GetPosTransform().GetVector2(point);
        Rect rect = GetGlobalRect();
        rect.x -= _ScrollOffset.x;
        rect.y -= _ScrollOffset.y;
        return rect.Contains(point);
    }

    public override UiControl GetPointTopCtrl(Vector2 point)
    {
        return PointOnThis(point) ? this : null;
    }

    public override bool OnMouseButtonDown(EUM_MouseButton button, Vector2 mousePos)
    {
        if (!IsEnable() || button == EUM_MouseButton.Middle)
            return true;
        mIsPressed = true;
        if (mPressScaleAnim)
            SetPivotScale(PRESS_SCALE, PRESS_SCALE);
        OnClick(GetClickType(button));
        return true;
    }

    public override bool OnMouseButtonUp(EUM_MouseButton button, Vector2 mousePos)
    {
        // Only the button that took the press answers its release.
        if (!mIsPressed)
            return true;
        EndPress();
        if (IsEnable() && PointOnThis(mousePos) && GetMsg() != null)
            GetMsg().OnButtonUp(this, GetClickType(button));
        return true;
    }

    public override void OnMouseEnter()
    {
        mIsHover = true;
    }

    /// <summary>
    /// Sliding off the button drops the press, so a release elsewhere does not count.
    /// </summary>
    public override void OnMouseLeave()
    {
        mIsHover = false;
        if (mIsPressed)
            EndPress();
    }

    protected virtual void OnClick(int type)
    {
        if (GetMsg() != null)
            GetMsg().OnButtonClick(this, type);
    }

    private void EndPress()
    {
        mIsPressed = false;
        if (mPressScaleAnim)
            SetPivotScale(1f, 1f);
    }

    private static int GetClickType(EUM_MouseButton button)
    {
        return button == EUM_MouseButton.Right ? (int)EUM_BtnClickType.RightClick : (int)EUM_BtnClickType.LeftClick;
    }

    public override void Main()
    {
    }
}
