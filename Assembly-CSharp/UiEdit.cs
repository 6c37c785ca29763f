using System;
using UnityEngine;

/// <summary>
/// A text box: editable through the GUI's text field, or, once set read-only, drawn as a label.
/// </summary>
[Serializable]
public class UiEdit : UiLabel
{
    public bool mReadOnly;
    public int mMaxLength = 32;

    private GUIStyle mEditStyle = new GUIStyle();

    public UiEdit()
    {
    }

    public UiEdit(UiEdit other)
        : base(other)
    {
        mReadOnly = other.mReadOnly;
        mMaxLength = other.mMaxLength;
    }

    public virtual void SetReadOnly(bool readOnly)
    {
        mReadOnly = readOnly;
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (mReadOnly)
        {
            base.Draw(renderState);
            return;
        }
        // The text field runs in every pass: it takes the press that focuses it and the keys
        // typed into it, and draws itself on repaint.
        mEditStyle.fontSize = _FontSize;
        mEditStyle.alignment = _Alignment;
        mEditStyle.normal.textColor = _textColor;
        _Text = GUI.TextField(GetRect(), _Text, mMaxLength, mEditStyle);
    }

    public override void Main()
    {
    }
}
