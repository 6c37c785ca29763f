/*
 * A scroll view that clips its content to its rect, shifts the content by _ScrollPosition, and
 * draws scroll bars whose thumbs can be dragged. Init may swap in the prefab's bars and starts
 * gesture listening, and BeforeDraw sets each bar's track start. Draw then sizes the viewport,
 * renders the content through DrawContain, sizes and places the thumbs, and handles mouse down,
 * drag and up. Pressing a bar captures the control through UiManager, so later drag events reach
 * this view until mouse up releases the capture.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

[Serializable]
public class UiTouchScrollView : UiControl
{
    [Serializable]
    public enum ECaptureCtrl
    {
        Contain,
        VerticalBar,
        HorizontalBar,
        VerticalBlank,
        HorizontalBlank
    }

    public readonly float DecelerationRateNormal = 0.998f;

    public readonly float DecelerationRateFast = 0.99f;

    protected int _MoveSensitive = 5;

    protected bool _IsTracking;

    protected bool _IsDecelerating;

    protected bool _IsDragging;

    public float _DecelerationRate = 0.992f;

    public bool _DelaysContentTouches = true;

    public bool _ShowsHorizontalScrollIndicator;

    public bool _ShowsVerticalScrollIndicator;

    public bool _Bounces;

    public bool _AlwaysBounceHorizontal;

    public bool _AlwaysBounceVertical;

    public UiScrollType _ScrollType = UiScrollType.Vertical;
	
	public UiTouchScrollBarPrefab _ScrollBarPrefab = null;

    public UiTouchScrollBar _ScrollbarVertical = new UiTouchScrollBar(UiTouchScrollBar.Type.Vertical);

    public UiTouchScrollBar _ScrollbarHorizontal = new UiTouchScrollBar(UiTouchScrollBar.Type.Horizontal);

    public UiSize _ContentSize = new UiSize();

    protected UiOffset _ScrollPosition = new UiOffset();

    protected UiTouchGesture _TouchGesture = new UiTouchGesture();

    /// <summary>
    /// These hold the mouse and scroll positions at mouse down; a drag moves from them, not from
    /// the previous frame.
    /// </summary>
    protected Vector2 _CaptureMousePos = default(Vector2);

    protected Vector2 _CaptureScrollPos = default(Vector2);

    /// <summary>
    /// Records which part the mouse went down on; it is set on mouse down and kept after release.
    /// </summary>
    protected ECaptureCtrl _CaptureCtrl = ECaptureCtrl.Contain;

    public override void Init()
    {
		/// 重新拷贝滑动条样式。
		if (_ScrollBarPrefab)
		{
			// These are the prefab's own bar objects, not copies, so views that share a prefab
			// share bar state.
			_ScrollbarVertical = _ScrollBarPrefab.GetVertical();
			_ScrollbarHorizontal = _ScrollBarPrefab.GetHorizontal();
		}
		// Listens for gestures over the control's rect as it stands at Init.
		_TouchGesture.StartListen(base.GetUiRect());
    }

    /// <summary>
    /// Draw gives the bars their thumbs' places within the view; the bars count them from its edges.
    /// </summary>
    protected override void BeforeDraw()
    {
        _ScrollbarVertical.SetTrackStart(GetY());
        _ScrollbarHorizontal.SetTrackStart(GetX());
    }

    protected override void Draw(UiRenderState renderState)
    {
        // The viewport is the control rect minus the thickness of each bar the scroll type uses;
        // the bars sit in the freed strips to its right and bottom.
        Rect rect = GetRect();
        if (_ScrollType == UiScrollType.Vertical)
        {
            rect.width -= _ScrollbarVertical.GetWidth();
        }
        else if (_ScrollType == UiScrollType.Horizontal)
        {
            rect.height -= _ScrollbarHorizontal.GetHeight();
        }
        else if (_ScrollType == UiScrollType.Both)
        {
            rect.width -= _ScrollbarVertical.GetWidth();
            rect.height -= _ScrollbarHorizontal.GetHeight();
        }
        GUI.BeginGroup(rect);
        // The outer group clips to the viewport, and the inner group starts at minus the scroll
        // position, so content at y equal to the scroll y lands at the viewport's top.
        GUI.BeginGroup(new Rect(0 - _ScrollPosition.x, 0 - _ScrollPosition.y, _ContentSize.width, _ContentSize.height));
        DrawContain(renderState);
        GUI.EndGroup();
        GUI.EndGroup();
        bool hasVerticalBar = false;
        bool hasHorizontalBar = false;
        Rect verticalThumb = default(Rect);
        Rect horizontalThumb = default(Rect);
        Rect verticalTrack = default(Rect);
        Rect horizontalTrack = default(Rect);
        float verticalRatio = default(float);
        float horizontalRatio = default(float);
        int height = default(int);
        int width = default(int);
        int y = default(int);
        int x = default(int);
        if (_ScrollType == UiScrollType.Vertical)
        {
            // A bar appears only when the content is larger than the viewport.
            if (!(rect.height >= _ContentSize.height))
            {
                // Thumb length and position both scale by viewport over content. Example: a
                // viewport of 200 and content of 800 give a ratio of 0.25 and a 50-pixel thumb,
                // and a scroll of 300 places the thumb at 75.
                verticalRatio = rect.height / _ContentSize.height;
                height = (int)(verticalRatio * rect.height);
                y = (int)(((float)_ScrollPosition.y) * verticalRatio);
                // If rounding pushes the thumb past the end of the track, the thumb is cut to the
                // remaining length. When y plus the bar's GetHeight would also pass the end, the
                // length becomes 0 and y is set to the track length minus that height.
                if (!(y + height <= rect.height))
                {
                    if (y + _ScrollbarVertical.GetHeight() <= rect.height)
                    {
                        height = (int)(rect.height - y);
                    }
                    else
                    {
                        height = 0;
                        y = (int)(rect.height - _ScrollbarVertical.GetHeight());
                    }
                }
                hasVerticalBar = true;
                // The bar draws the thumb just right of the viewport and returns its rect, which
                // the hit tests below use; the track is the full column beside the viewport.
                verticalThumb = _ScrollbarVertical.Draw((int)(rect.x + rect.width), y, height);
                verticalTrack = new Rect(rect.x + rect.width, rect.y, _ScrollbarVertical.GetWidth(), rect.height);
            }
        }
        else if (_ScrollType == UiScrollType.Horizontal)
        {
            if (!(rect.width >= _ContentSize.width))
            {
                // Mirrors the vertical sizing along x, using the horizontal bar's width.
                horizontalRatio = rect.width / _ContentSize.width;
                width = (int)(horizontalRatio * rect.width);
                x = (int)(((float)_ScrollPosition.x) * horizontalRatio);
                if (!(x + width <= rect.width))
                {
                    if (x + _ScrollbarHorizontal.GetWidth() <= rect.width)
                    {
                        width = (int)(rect.width - x);
                    }
                    else
                    {
                        width = 0;
                        x = (int)(rect.width - _ScrollbarHorizontal.GetWidth());
                    }
                }
                hasHorizontalBar = true;
                horizontalThumb = _ScrollbarHorizontal.Draw(x, (int)(rect.y + rect.height), width);
                horizontalTrack = new Rect(rect.x, rect.y + rect.height, rect.width, _ScrollbarHorizontal.GetHeight());
            }
        }
        else if (_ScrollType == UiScrollType.Both)
        {
            // In Both mode each axis is handled on its own, so either bar, both bars or neither
            // may appear.
            if (!(rect.height >= _ContentSize.height))
            {
                verticalRatio = rect.height / _ContentSize.height;
                height = (int)(verticalRatio * rect.height);
                y = (int)(((float)_ScrollPosition.y) * verticalRatio);
                if (!(y + height <= rect.height))
                {
                    if (y + _ScrollbarVertical.GetHeight() <= rect.height)
                    {
                        height = (int)(rect.height - y);
                    }
                    else
                    {
                        height = 0;
                        y = (int)(rect.height - _ScrollbarVertical.GetHeight());
                    }
                }
                hasVerticalBar = true;
                verticalThumb = _ScrollbarVertical.Draw((int)(rect.x + rect.width), y, height);
                verticalTrack = new Rect(rect.x + rect.width, rect.y, _ScrollbarVertical.GetWidth(), rect.height);
            }
            if (!(rect.width >= _ContentSize.width))
            {
                horizontalRatio = rect.width / _ContentSize.width;
                width = (int)(horizontalRatio * rect.width);
                x = (int)(((float)_ScrollPosition.x) * horizontalRatio);
                if (!(x + width <= rect.width))
                {
                    if (x + _ScrollbarHorizontal.GetWidth() <= rect.width)
                    {
                        width = (int)(rect.width - x);
                    }
                    else
                    {
                        width = 0;
                        x = (int)(rect.width - _ScrollbarHorizontal.GetWidth());
                    }
                }
                hasHorizontalBar = true;
                horizontalThumb = _ScrollbarHorizontal.Draw(x, (int)(rect.y + rect.height), width);
                horizontalTrack = new Rect(rect.x, rect.y + rect.height, rect.width, _ScrollbarHorizontal.GetHeight());
            }
        }
        // Mouse events are handled after drawing, so the hit tests use this frame's thumb and
        // track rects.
        if (Event.current.type == EventType.MouseDown)
        {
            Vector2 mousePos = UiManager.ScreenToGUIPoint(InputManager.GetMousePosition());
            // A press on a vertical track with a non-empty thumb starts a capture. A press on the
            // thumb is recorded as a thumb drag, and a press elsewhere on the track as a blank
            // hit. The vertical bar is tested first, so the horizontal bar is checked only when
            // the vertical test misses.
            if (hasVerticalBar && !(verticalThumb.height <= 0) && verticalTrack.Contains(mousePos))
            {
                _CaptureMousePos = mousePos;
                _CaptureScrollPos = _ScrollPosition.GetVector();
                if (verticalThumb.Contains(mousePos))
                {
                    _CaptureCtrl = ECaptureCtrl.VerticalBar;
                }
                else
                {
                    _CaptureCtrl = ECaptureCtrl.VerticalBlank;
                }
                Singleton<UiManager>.Instance().SetCaptureCtrl(this);
                Debug.Log("Down In the bar");
                // Using the event keeps other controls from handling this press.
                Event.current.Use();
            }
            else if (hasHorizontalBar && !(horizontalThumb.width <= 0) && horizontalTrack.Contains(mousePos))
            {
                _CaptureMousePos = mousePos;
                _CaptureScrollPos = _ScrollPosition.GetVector();
                if (horizontalThumb.Contains(mousePos))
                {
                    _CaptureCtrl = ECaptureCtrl.HorizontalBar;
                }
                else
                {
                    _CaptureCtrl = ECaptureCtrl.HorizontalBlank;
                }
                Singleton<UiManager>.Instance().SetCaptureCtrl(this);
                Debug.Log("Down In the bar");
                Event.current.Use();
            }
        }
        else if (Event.current.type == EventType.MouseUp)
        {
            // Only the capturing view answers mouse up; it clears the start mouse position and
            // releases the capture.
            if (Singleton<UiManager>.Instance().GetCaptureCtrl() == this)
            {
                _CaptureMousePos = Vector2.zero;
                Singleton<UiManager>.Instance().ReleaseCaptureCtrl();
                Event.current.Use();
            }
        }
        else if (Event.current.type == EventType.MouseDrag && Singleton<UiManager>.Instance().GetCaptureCtrl() == this)
        {
            // Only thumb captures move the view, and the ratio check guards the division.
            if (_CaptureCtrl == ECaptureCtrl.VerticalBar && hasVerticalBar && !(verticalThumb.height <= 0) && verticalRatio != 0f)
            {
                // Mouse travel divided by the ratio gives content travel: with a ratio of 0.25, a
                // 10-pixel drag scrolls 40 pixels from the position at mouse down.
                _ScrollPosition.y = (int)(_CaptureScrollPos.y + (Event.current.mousePosition.y - _CaptureMousePos.y) / verticalRatio);
                // The result is clamped to the range from 0 to content height minus viewport
                // height; for example, content of 800 and a viewport of 200 allow 0 to 600.
                if (_ScrollPosition.y < 0)
                {
                    _ScrollPosition.y = 0;
                }
                else if (!(_ScrollPosition.y + rect.height <= _ContentSize.height))
                {
                    _ScrollPosition.y = (int)(_ContentSize.height - rect.height);
                }
            }
            if (_CaptureCtrl == ECaptureCtrl.HorizontalBar && hasHorizontalBar && !(horizontalThumb.width <= 0) && horizontalRatio != 0f)
            {
                // The horizontal drag mirrors the vertical one and is clamped to the range from 0
                // to content width minus viewport width.
                _ScrollPosition.x = (int)(_CaptureScrollPos.x + (Event.current.mousePosition.x - _CaptureMousePos.x) / horizontalRatio);
                if (_ScrollPosition.x < 0)
                {
                    _ScrollPosition.x = 0;
                }
                else if (!(_ScrollPosition.x + rect.width <= _ContentSize.width))
                {
                    _ScrollPosition.x = (int)(_ContentSize.width - rect.width);
                }
            }
        }
    }

    public override void Tick(float deltaTime)
    {
    }

    protected virtual void DrawContain(UiRenderState renderState)
    {
        // Default content: one texture, loaded by path on each draw and stretched over the whole
        // content size. Subclasses can override this to draw in content coordinates.
        Texture2D image = ObjectLoader.LoadTexture2D("UiTexture/Map/Afd");
        GUI.DrawTexture(new Rect(0f, 0f, _ContentSize.width, _ContentSize.height), image, ScaleMode.StretchToFill);
    }

    /// <summary>
    /// Empty hook for subclasses.
    /// </summary>
    protected virtual void Click(int x, int y)
    {
    }

    public override void Main()
    {
    }
}
