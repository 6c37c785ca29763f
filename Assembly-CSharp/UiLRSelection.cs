/*
 * Implements a left/right selector: two buttons step through a list of texts (TEXTONLY) or
 * textures (IMGONLY) shown in the middle widget. It keeps two counters that wrap separately:
 * _CurValue, between _MinValue and _MaxValue and returned to callers, and _MidCurVal, the index of
 * the entry on display. Init must run after the entries are added, because it reads entry 0 and
 * derives the ranges from the entry count. Button clicks are then polled inside Draw, which also
 * calls the optional notify callback.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UiLRSelection : UiControl {
	private int _CurValue;
	private IUiLRSelection _Notify= null;//回调
	
	public UiLRSelection()
	{
		_ControlType = CONTROL_TYPE.TEXTONLY;  //默认为文字形式
		_MidText = new List<string>();
	}
	
///**********************输出数据******************************
	public virtual void AddString(string str)
	{
		_MidText.Add(str);
	}
	
	public virtual int GetCurValue()
	{
		return _CurValue;
	}
	
	public virtual POS_TYPE GetPosType()
	{
		return _Type;
	}
	
	public virtual void SetMin(int val)
	{
		_MinValue = val;
	}
	
	public virtual void SetMax(int val)
	{
		_MaxValue=val;
	}
	
	/// <summary>
	/// Only the value changes; the displayed entry index stays where it was.
	/// </summary>
	public virtual void SetCurValue(int val)
	{
		_CurValue=val;
	}
	
	/// <summary>
	/// Returns the display to the first entry and the value to the minimum.
	/// </summary>
	public virtual void ResetSelect()
	{
		_MidCurVal=0;
		_CurValue=_MinValue;
	}

	public virtual void SetNotify(IUiLRSelection notify)
	{
		_Notify = notify;
	}
	
	/**************************控件系统定义函数**********************/
	public override void CreateChild()
	{
		// Only the middle widget matching _ControlType is added; any other type gets just the two
		// buttons.
		AddChild(_MoveLeft);
		switch(_ControlType)
		{
			case CONTROL_TYPE.TEXTONLY:
				AddChild(_MidEdit);
				break;
			case CONTROL_TYPE.IMGONLY:
				AddChild(_MidBox);
				break;
		}
		AddChild(_MoveRight);
	}
	
	public override void Init()
	{
		switch(_ControlType)
		{
			case CONTROL_TYPE.TEXTONLY:
				// With _Rules set, the three parts are laid out in a row: the left button at the
				// control origin, the middle widget after the left button's width plus _Pos.x, and
				// the right button after the middle widget. A left button width of 0 falls back to
				// its normal texture width.
				if(_Rules)
				{
					_MoveLeft.SetPos(GetX(),GetY());
					int width=(_MoveLeft.GetWidth()==0?_MoveLeft.GetTextureNormal().width:_MoveLeft.GetWidth());
					_MidEdit.SetPos(GetX()+_Pos.x+width,GetY());
					_MoveRight.SetPos(GetX()+_Pos.x+width+_MidEdit.GetWidth(),GetY());
				}
				_MidEdit.SetReadOnly(true);
				// Needs at least one entry, because index 0 is read.
				_MidEdit.SetText(_MidText[0]);
				// A maximum of 0 means "not set" and is derived from the entry count, e.g. 3 texts
				// with _MinValue 1 give _MaxValue 3.
				if(0 == _MaxValue)
					_MaxValue=_MidText.Count + _MinValue - 1;
				_MidMaxVal=_MidText.Count;
				break;
			case CONTROL_TYPE.IMGONLY:
				if(_Rules)
				{
					_MoveLeft.SetPos(GetX(),GetY());
					int width=(_MoveLeft.GetWidth()==0?_MoveLeft.GetTextureNormal().width:_MoveLeft.GetWidth());
					_MidBox.SetPos(GetX()+_Pos.x+width,GetY());
					_MoveRight.SetPos(GetX()+_Pos.x+width+_MidBox.GetWidth(),GetY());
				}
				
				_MidBox.SetTexture(_MidTex[0]);
				if(0 == _MaxValue)
					_MaxValue = _MidTex.Length + _MinValue - 1;
				_MidMaxVal = _MidTex.Length;
				break;
		}
		// Init resets the value but not the displayed index.
		_CurValue=_MinValue;
	}
	
	protected override void Draw(UiRenderState renderState)
	{
		// Clicks are handled during drawing, once per rendered frame.
		CheckButton();
		
		_MoveLeft.Render(renderState);
		_MoveRight.Render(renderState);
		
		switch(_ControlType)
		{
			case CONTROL_TYPE.TEXTONLY:
				_MidEdit.Render(renderState);
				break;
			
			case CONTROL_TYPE.IMGONLY:
				_MidBox.Render(renderState);
				break;
		}
	}
	
	private void CheckButton()
	{
		// The left button wins if both report a click. Both counters step and wrap, e.g. with min
		// 1, max 3 and value 1, a left click gives 0, below the minimum, so the value wraps to 3.
		// The index wraps between _MidMinVal (0 by default) and _MidMaxVal - 1. The middle widget
		// is refreshed from the current index on every call, clicked or not.
		int val=_MidCurVal;
		if(_MoveLeft.IsClick())
		{
			_CurValue = --_CurValue >= _MinValue ? _CurValue : _MaxValue;
			_MidCurVal = --_MidCurVal >= _MidMinVal ? _MidCurVal : _MidMaxVal - 1;
			// The callback fires after both counters have moved, so it sees the new value.
			if (_Notify != null)
				_Notify.OnChange(this);
			val = _MidCurVal;
		}
		else if(_MoveRight.IsClick())
		{
			_CurValue = ++_CurValue <= _MaxValue ? _CurValue : _MinValue;
			_MidCurVal = ++_MidCurVal <= _MidMaxVal - 1 ? _MidCurVal : _MidMinVal;
			if (_Notify != null)
				_Notify.OnChange(this);
			val = _MidCurVal;
		}
		switch(_ControlType)
		{
			case CONTROL_TYPE.TEXTONLY:
				_MidEdit.SetText(_MidText[val]);
				break;
			
			case CONTROL_TYPE.IMGONLY:
				_MidBox.SetTexture(_MidTex[val]);
				break;
		}
	}
	public override void Main()
	{
	}
	
/******************控件定义************************************/
	public CONTROL_TYPE _ControlType;
	public UiButtonEx _MoveLeft;
	public UiEdit _MidEdit;
	public UiBox _MidBox;
	public UiButtonEx _MoveRight;
	public int _MinValue;
	public int _MaxValue;
	
	public Texture2D[] _MidTex;
	public List<string> _MidText;

/**********************可以不用********************************************/
	public UiOffset _Pos;
	
/*************内建使用变量，不推荐修改******************************************************/
	public bool _Rules;
	public POS_TYPE _Type;//展现方式 横还是竖
	private int _MidMinVal;
	private int _MidCurVal;
	private int _MidMaxVal;
};
