/*
 * Draws an integer slider with Unity's immediate-mode GUI, using optional custom track and thumb
 * textures, and tells an ISliderNotify listener when a draw changes the value. Init has to run
 * before drawing because it sizes the thumb from the normal thumb texture, which is read there
 * without a check. The range is set through the setters or serialized fields, and the value is
 * stored as int after each GUI call.
 */
using System;
using UnityEngine;

[Serializable]
public class UiSlider : UiControl
{
	public UiSliderDir _sliderDir = UiSliderDir.Horizontal;

	public int _curValue;

	public int _minValue;

	public int _maxValue = 100;

	public Texture2D _SliderTex;

	public Texture2D _SliderThumbNormal;

	public Texture2D _SliderThumbHover;

	public Texture2D _SliderThumbActive;

	public int _ThumbPadding = 5;

	public ISliderNotify _notify;

	private GUIStyle _sliderStyle = new GUIStyle();

	private GUIStyle _thumbStyle = new GUIStyle();

	public override void Init()
	{
		if (_sliderDir == UiSliderDir.Horizontal)
		{
			_thumbStyle.padding.right = _ThumbPadding;
		}
		else if (_sliderDir == UiSliderDir.Vertical)
		{
			_thumbStyle.padding.bottom = _ThumbPadding;
		}
		// Thumb size is fixed to the normal texture, so hover and active textures are stretched to
		// it.
		_thumbStyle.fixedWidth = _SliderThumbNormal.width;
		_thumbStyle.fixedHeight = _SliderThumbNormal.height;
	}

	public virtual void SetNotify(ISliderNotify notify)
	{
		_notify = notify;
	}

	public virtual int GetCurValue()
	{
		return _curValue;
	}

	public virtual void SetCurValue(int val)
	{
		_curValue = val;
	}

	public virtual void SetMinValue(int val)
	{
		_minValue = val;
	}

	public virtual void SetMaxValue(int val)
	{
		_maxValue = val;
	}

	public virtual void SetDir(UiSliderDir dir)
	{
		_sliderDir = dir;
	}

	protected override void Draw(UiRenderState renderState)
	{
		EventType type = Event.current.type;
		// Only mouse, repaint and ignored events pass, so layout and keyboard events neither draw
		// nor change the value.
		if (type != EventType.MouseDown && type != EventType.MouseUp && type != EventType.MouseDrag && type != EventType.Repaint && type != EventType.Ignore)
		{
			return;
		}
		if (_SliderTex)
		{
			_sliderStyle.normal.background = _SliderTex;
		}
		if (_SliderThumbNormal)
		{
			_thumbStyle.normal.background = _SliderThumbNormal;
		}
		if (_SliderThumbHover)
		{
			_thumbStyle.hover.background = _SliderThumbHover;
		}
		if (_SliderThumbActive)
		{
			_thumbStyle.active.background = _SliderThumbActive;
		}
		int oldValue = _curValue;
		if (_sliderDir == UiSliderDir.Horizontal)
		{
			// The float from the GUI is truncated, so a drag to 42.9 stores 42.
			_curValue = (int)GUI.HorizontalSlider(GetRect(), _curValue, _minValue, _maxValue, _sliderStyle, _thumbStyle);
		}
		else
		{
			// Maximum is passed as the top value, so the slider grows upward.
			_curValue = (int)GUI.VerticalSlider(GetRect(), _curValue, _maxValue, _minValue, _sliderStyle, _thumbStyle);
		}
		// The listener is called only when the integer value actually changed during this event.
		if (oldValue != _curValue && _notify != null)
		{
			_notify.OnChange(this);
		}
	}

	public override void Main()
	{
	}
}
