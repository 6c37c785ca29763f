using System;
using UnityEngine;

/// <summary>
/// One entry of a task selection row: a titled tab with an id that stays picked (showing its
/// picked background) once clicked, until the row resets it. The click also reaches the page as a
/// button click.
/// </summary>
[Serializable]
public class MsgItem : UiButton
{
    public Texture2D _mBgNormal;
    public Texture2D _mBgClick;
    public UiLabel _mTitle = new UiLabel();

    private int mId;
    private bool mIsClick;

    public MsgItem()
    {
    }

    public MsgItem(MsgItem other)
        : base(other)
    {
        _mBgNormal = other._mBgNormal;
        _mBgClick = other._mBgClick;
        _mTitle = new UiLabel(other._mTitle);
    }

    public override void CreateChild()
    {
        AddChild(_mTitle);
    }

    public virtual void SetTitle(string title)
    {
        _mTitle.SetText(title);
    }

    public virtual void SetId(int id)
    {
        mId = id;
    }

    public virtual int GetId()
    {
        return mId;
    }

    public virtual void SetClick(bool click)
    {
        mIsClick = click;
    }

    protected override Texture2D GetStateTexture()
    {
        return mIsClick && _mBgClick ? _mBgClick : _mBgNormal;
    }

    protected override void OnClick(int type)
    {
        if (type == ON_UI_BUTTON)
            SetClick(true);
        base.OnClick(type);
    }

    protected override void Draw(UiRenderState renderState)
    {
        base.Draw(renderState);
        GUI.BeginGroup(GetRect());
        _mTitle.Render(renderState);
        GUI.EndGroup();
    }

    public override void Main()
    {
    }
}
