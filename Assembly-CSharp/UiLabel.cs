/*
 * Draws a label through Unity's immediate-mode GUI, one GUI.Label call per layer, and only in
 * Repaint events. One private GUIStyle is reused for every layer: UpdateStyle rewrites its font
 * settings from the public fields and sets its colour before each call, so a call made without
 * UpdateStyle would draw in whatever colour the last layer left. The copy constructor clones the
 * edge and shadow settings, so a copy can be edited without touching the original.
 */
using System;
using UnityEngine;

/// <summary>
/// A line (or, with word wrap, a block) of text in its rect, with an optional outline (edge) and
/// drop shadow drawn under it.
/// </summary>
[Serializable]
public class UiLabel : UiControl
{
    [Serializable]
    public class EdgeSetting
    {
        public bool _useEdge;
        public Color _edgeColor = Color.black;

        public EdgeSetting()
        {
        }

        public EdgeSetting(EdgeSetting other)
        {
            _useEdge = other._useEdge;
            _edgeColor = other._edgeColor;
        }
    }

    [Serializable]
    public class ShadowSetting
    {
        public bool _useShadow;
        public Color _shadowColor = Color.black;
        /// <summary>
        /// By default the shadow falls 2 px to the right of the text and 2 px below it.
        /// </summary>
        public Vector2 _shadowOffset = new Vector2(2, 2);

        public ShadowSetting()
        {
        }

        /// <summary>
        /// _shadowOffset is a Vector2 struct, so the copy shares nothing with other.
        /// </summary>
        public ShadowSetting(ShadowSetting other)
        {
            _useShadow = other._useShadow;
            _shadowColor = other._shadowColor;
            _shadowOffset = other._shadowOffset;
        }
    }

    public string _Text = string.Empty;
    public int _FontSize = 20;
    public FontStyle _FontStyle = FontStyle.Normal;
    public TextAnchor _Alignment = TextAnchor.UpperLeft;
    public bool _WordWrap;
    public Color _textColor = Color.white;
    public EdgeSetting _edgeSetting = new EdgeSetting();
    public ShadowSetting _shadowSetting = new ShadowSetting();

    /// <summary>
    /// Not taken over by the copy constructor; each label has its own, filled in by UpdateStyle
    /// before every use.
    /// </summary>
    private GUIStyle mStyle = new GUIStyle();

    public UiLabel()
    {
    }

    public UiLabel(UiLabel other)
        : base(other)
    {
        _Text = other._Text;
        _FontSize = other._FontSize;
        _FontStyle = other._FontStyle;
        _Alignment = other._Alignment;
        _WordWrap = other._WordWrap;
        _textColor = other._textColor;
        // New setting objects rather than shared references, so changing the copy's edge or shadow
        // leaves the original's unchanged.
        _edgeSetting = new EdgeSetting(other._edgeSetting);
        _shadowSetting = new ShadowSetting(other._shadowSetting);
    }

    public virtual void SetText(string text)
    {
        _Text = text;
    }

    public virtual string GetText()
    {
        return _Text;
    }

    public virtual void SetTextColor(Color color)
    {
        _textColor = color;
    }

    /// <summary>
    /// Width in pixels of the text as drawn, measured from the label's left edge.
    /// </summary>
    public virtual int GetTextDrawOffset()
    {
        // The style is refreshed first so the measurement uses the current font size, style and
        // wrap; only the width is kept, cut to an int.
        UpdateStyle(_textColor);
        return (int)mStyle.CalcSize(new GUIContent(_Text)).x;
    }

    protected override void Draw(UiRenderState renderState)
    {
        // Layout and input events reach Draw as well; returning early keeps every layer to one
        // GUI.Label call, made in Repaint.
        if (Event.current.type != EventType.Repaint)
            return;
        DrawText(GetRect(), _Text);
    }

    /// <summary>
    /// Draws text in the label's style: the shadow first, then the edge one pixel around, then the
    /// text itself on top.
    /// </summary>
    protected virtual void DrawText(Rect rect, string text)
    {
        if (_shadowSetting._useShadow)
        {
            UpdateStyle(_shadowSetting._shadowColor);
            // Rect is a struct, so moving shadowRect leaves rect in place; e.g. a label at (100,
            // 50) with the default offset gets its shadow at (102, 52).
            Rect shadowRect = rect;
            shadowRect.x += _shadowSetting._shadowOffset.x;
            shadowRect.y += _shadowSetting._shadowOffset.y;
            GUI.Label(shadowRect, text, mStyle);
        }
        if (_edgeSetting._useEdge)
        {
            UpdateStyle(_edgeSetting._edgeColor);
            // Four copies one pixel left, right, up and down make the outline; no diagonal copies
            // are drawn.
            GUI.Label(new Rect(rect.x - 1, rect.y, rect.width, rect.height), text, mStyle);
            GUI.Label(new Rect(rect.x + 1, rect.y, rect.width, rect.height), text, mStyle);
            GUI.Label(new Rect(rect.x, rect.y - 1, rect.width, rect.height), text, mStyle);
            GUI.Label(new Rect(rect.x, rect.y + 1, rect.width, rect.height), text, mStyle);
        }
        // The colour is set back to the text colour last, since the shadow or edge branch may have
        // changed it.
        UpdateStyle(_textColor);
        GUI.Label(rect, text, mStyle);
    }

    private void UpdateStyle(Color color)
    {
        // Every field is written each time, so a change to a public field shows at the next draw
        // or measurement with nothing to invalidate.
        mStyle.fontSize = _FontSize;
        mStyle.fontStyle = _FontStyle;
        mStyle.alignment = _Alignment;
        mStyle.wordWrap = _WordWrap;
        mStyle.normal.textColor = color;
    }

    public override void Main()
    {
    }
}
