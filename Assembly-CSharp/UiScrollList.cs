/*
 * Lays out child controls in one scrolling column or row and draws them through Unity's
 * immediate-mode scroll view, skipping children that fall outside the viewport.
 * AutoCaclContainRect stacks the children, sizes the content rectangle and sets the viewport used
 * for culling, so it has to run after children are added or resized and before drawing relies on
 * them. Draw takes the scroll position back from GUI.BeginScrollView and overlays optional bar
 * textures placed by the scroll fraction. Tick adds touch dragging by easing a start point toward
 * the finger and adding that eased movement to the same scroll position Draw feeds to the scroll
 * view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UiScrollList : UiControl
{
	/// <summary>
	/// Size of all content, set by AutoCaclContainRect and passed to the scroll view as its view
	/// rectangle.
	/// </summary>
	public UiRect _containRect;

	/// <summary>
	/// Gap inserted between consecutive children when stacking: y is used in column mode, x in row
	/// mode.
	/// </summary>
	public Vector2 _scrolloffset = Vector2.zero;

	/// <summary>
	/// True lays children out in a row and lets touch scroll only on x; false gives a column
	/// scrolled only on y.
	/// </summary>
	public bool _isHorizontalScroll;

	public bool _alwaysShowVertial;

	public bool _alwaysShowHorizontal;

	public Texture2D _vertialBarImage;

	public Texture2D _horizontalBarImage;

	public Vector2 _scrollBarOffset = Vector2.zero;

	/// <summary>
	/// Multiplier applied to the eased touch movement before it is added to the scroll position.
	/// </summary>
	private float _moveFactor = 2f;

	/// <summary>
	/// Shared by Draw, which reads it back from GUI.BeginScrollView, and Tick, which adds touch
	/// movement to it.
	/// </summary>
	private Vector2 _scrollPosition = Vector2.zero;

	/// <summary>
	/// Viewport in local coordinates (0, 0, width, height) that DrawScrollControl tests children
	/// against.
	/// </summary>
	private UiRect _ctrlRect;

	private Rect _vertiBarImgRect = new Rect(0f, 0f, 0f, 0f);

	private Rect _horziBarImgRect = new Rect(0f, 0f, 0f, 0f);

	/// <summary>
	/// Eased touch point; Tick moves it a fraction of the way toward mTEnd every tick.
	/// </summary>
	private Vector2 mTStart = default(Vector2);

	/// <summary>
	/// Latest finger position, the target the eased point moves toward.
	/// </summary>
	private Vector2 mTEnd = default(Vector2);

	/// <summary>
	/// Eased point from the previous tick, so the difference gives this tick's movement.
	/// </summary>
	private Vector2 mTLast = default(Vector2);

	/// <summary>
	/// Render state from the last Draw; Tick ignores touches until one is stored and while its
	/// mRenderBackModal flag is set.
	/// </summary>
	private UiRenderState mRenderState;

	public virtual void AddControl(UiControl ctrl)
	{
		// A null control is ignored; otherwise it is initialised before it joins the child list.
		if (ctrl != null)
		{
			ctrl.Init();
			AddChild(ctrl);
		}
	}

	public virtual void DelAllControl()
	{
		ClearChild();
		// Scroll returns to the top-left so a refilled list does not open at the old offset.
		_scrollPosition = Vector2.zero;
	}

	public virtual uint GetChildrenCnt()
	{
		return (uint)_ChildList.Count;
	}

	/// <summary>
	/// Example in column mode with child heights 40, 50, 30 and _scrolloffset.y 5: the children get
	/// Y 0, 45 and 100, and the content height becomes 130. The gap is added as a float and
	/// truncated to int each time.
	/// </summary>
	public virtual void AutoCaclContainRect()
	{
		_containRect.width = 0;
		_containRect.height = 0;
		if (!_isHorizontalScroll)
		{
			int totalHeight = 0;
			int maxWidth = 0;
			for (int i = 0; i < _ChildList.Count; i++)
			{
				if (i > 0)
				{
					totalHeight = (int)((float)totalHeight + _scrolloffset.y);
				}
				_ChildList[i].SetY(totalHeight);
				totalHeight += _ChildList[i].GetHeight();
				if (_ChildList[i].GetWidth() > maxWidth)
				{
					maxWidth = _ChildList[i].GetWidth();
				}
			}
			_containRect.height = totalHeight;
			_containRect.width = maxWidth;
		}
		else
		{
			int totalWidth = 0;
			int maxHeight = 0;
			for (int i = 0; i < _ChildList.Count; i++)
			{
				if (i > 0)
				{
					totalWidth = (int)((float)totalWidth + _scrolloffset.x);
				}
				_ChildList[i].SetX(totalWidth);
				totalWidth += _ChildList[i].GetWidth();
				if (_ChildList[i].GetHeight() > maxHeight)
				{
					maxHeight = _ChildList[i].GetHeight();
				}
			}
			_containRect.width = totalWidth;
			_containRect.height = maxHeight;
		}
		// Culling viewport is refreshed here, so DrawScrollControl depends on this method having
		// run.
		_ctrlRect = new UiRect(0, 0, GetWidth(), GetHeight());
		// A bar is placed only when it has a texture and the content is taller than the control.
		if (_vertialBarImage && _containRect.height > GetHeight())
		{
			float scrollRange = _containRect.height - GetHeight();
			// The bar is centred on the right edge, half of it outside the control.
			float barX = _Width - _vertialBarImage.width / 2;
			float barY = (float)_Height * _scrollPosition.y / scrollRange;
			_vertiBarImgRect = new Rect(barX + _scrollBarOffset.x, barY, (float)_vertialBarImage.width, (float)_vertialBarImage.height);
		}
		if (_horizontalBarImage && _containRect.width > GetWidth())
		{
			float scrollRange = _containRect.width - GetWidth();
			float barX = (float)_Width * _scrollPosition.x / scrollRange;
			float barY = _Height - _horizontalBarImage.height / 2;
			_horziBarImgRect = new Rect(barX, barY + _scrollBarOffset.y, (float)_horizontalBarImage.width, (float)_horizontalBarImage.height);
		}
	}

	protected override void Draw(UiRenderState renderState)
	{
		if (mIsVisible && mIsEnable)
		{
			// The returned position includes any change made by mouse or built-in scrollbars this
			// event.
			_scrollPosition = GUI.BeginScrollView(GetRect(), _scrollPosition, _containRect.ToRect(), _alwaysShowHorizontal, _alwaysShowVertial);
			DrawScrollControl(renderState);
			GUI.EndScrollView();
		}
		float verticalRange = _containRect.height - GetHeight();
		if (mIsVisible && mIsEnable && _vertialBarImage && verticalRange > 0f)
		{
			// The group is enlarged by the bar texture size so the part of the bar hanging past
			// the control edge is not clipped.
			GUI.BeginGroup(new Rect((float)GetX(), (float)GetY(), (float)(GetWidth() + _vertialBarImage.width), (float)(GetHeight() + _vertialBarImage.height)));
			// Bar travels from 0 to height minus bar height; with height 200, bar 20, range 300
			// and scroll 150 the bar's y is 90.
			_vertiBarImgRect.y = (float)(_Height - _vertialBarImage.height) * _scrollPosition.y / verticalRange;
			GUI.DrawTexture(_vertiBarImgRect, _vertialBarImage, ScaleMode.StretchToFill, true);
			GUI.EndGroup();
		}
		float horizontalRange = _containRect.width - GetWidth();
		if (mIsVisible && mIsEnable && _horizontalBarImage && horizontalRange > 0f)
		{
			GUI.BeginGroup(new Rect((float)GetX(), (float)GetY(), (float)GetWidth() + _horziBarImgRect.width, (float)(GetHeight() + _horizontalBarImage.height)));
			_horziBarImgRect.x = (float)(_Width - _horizontalBarImage.width) * _scrollPosition.x / horizontalRange;
			GUI.DrawTexture(_horziBarImgRect, _horizontalBarImage, ScaleMode.StretchToFill, true);
			GUI.EndGroup();
		}
		mRenderState = renderState;
	}

	protected virtual void DrawScrollControl(UiRenderState renderState)
	{
		for (int i = 0; i < _ChildList.Count; i++)
		{
			UiControl uiControl = _ChildList[i];
			// Child position minus scroll gives where it sits inside the viewport.
			float x = uiControl.GetX() - _scrollPosition.x;
			float y = uiControl.GetY() - _scrollPosition.y;
			if (_ctrlRect.IsRectInRect(x, y, uiControl.GetWidth(), uiControl.GetHeight()))
			{
				uiControl.Render(renderState);
				uiControl.SetScrollOffset(_scrollPosition);
			}
		}
	}

	public override void Tick(float deltaTime)
	{
		base.Tick(deltaTime);
		// Only the first touch is read, and its position comes from InputManager rather than the
		// touch itself.
		if (Input.touchCount > 0 && mRenderState != null && !mRenderState.mRenderBackModal)
		{
			Touch touch = Input.GetTouch(0);
			Vector2 touchPos = InputManager.GetMousePosition();
			if (PointOnThis(touchPos))
			{
				if (touch.phase == TouchPhase.Began)
				{
					mTStart = touchPos;
					mTLast = mTStart;
					mTEnd = mTStart;
				}
				else if (mTStart != Vector2.zero)
				{
					mTEnd = touchPos;
				}
			}
		}
		// Easing runs every tick even without a touch, so scrolling keeps going and slows as
		// mTStart approaches mTEnd.
		mTStart = Vector2.Lerp(mTStart, mTEnd, deltaTime * 4f);
		Vector2 delta = Vector2.zero;
		delta.x = mTStart.x - mTLast.x;
		delta.y = mTStart.y - mTLast.y;
		// Movements under 3 units are dropped; a 5-unit eased move scrolls by 10 with the factor
		// of 2.
		if (_isHorizontalScroll && !(Mathf.Abs(delta.x) < 3f))
		{
			_scrollPosition.x = _scrollPosition.x + delta.x * _moveFactor;
		}
		if (!_isHorizontalScroll && !(Mathf.Abs(delta.y) < 3f))
		{
			_scrollPosition.y = _scrollPosition.y + delta.y * _moveFactor;
		}
		mTLast = mTStart;
	}

	public virtual List<UiControl> GetChildList()
	{
		// Returns the live child list itself, so changes made by callers affect this control.
		return _ChildList;
	}

	public override void OnProcessResume()
	{
		for (int i = 0; i < _ChildList.Count; i++)
		{
			_ChildList[i].OnProcessResume();
		}
	}

	public override bool PointOnThis(Vector2 point)
	{
		// The point is first mapped through the control's position transform, then tested against
		// its real rectangle.
		point = GetPosTransform().GetVector2(point);
		if (GetRealRect().Contains(point))
		{
			return true;
		}
		return false;
	}

	public override void Main()
	{
	}
}
