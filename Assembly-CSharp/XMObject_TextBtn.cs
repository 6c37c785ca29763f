/*
 * A text button UI object that keeps one label string and three font styles (normal, hover,
 * pressed), each paired with its own font texture. Init builds the three textures from the current
 * text and styles, and later SetText, the style setters and OnSizeChanged push changes into
 * whichever textures exist. On each repaint, Draw picks the style and texture for the current
 * state, regenerates the texture if it is dirty, and draws it into a rect. For non-normal states
 * that rect can be enlarged to fit the text and then moved or expanded by the element's state
 * transform. State set through SetState is copied to the sibling buttons given to SetBrothers, and
 * OnBeforeDestroy releases the textures.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public partial class XMObject_TextBtn : XMObject
{
	/// <summary>
	/// Textures are created only by Init, so setters called before Init just store their values.
	/// </summary>
	public XMObject_TextBtn()
	{
		this.SetObjType(XMObject.EType.TextBtn);
		mText = string.Empty;
		mDrawTextStyle_Nonrmal = null;
		mDrawTextStyle_Hover = null;
		mDrawTextStyle_Press = null;
		mCurState = XMObject_TextBtn.EState.Normal;
		mBrothers = null;
		mIsStateHover = false;
		mIsStatePress = false;
		mTexture_Normal = null;
		mTexture_Hover = null;
		mTexture_Press = null;
    }

	public virtual void SetText(string text)
	{
		mText = text;
		// UpdateTexture only rewrites textures that already exist, so before Init this only stores
		// the text.
		UpdateTexture();
	}

	public virtual string GetText()
	{
		return mText;
	}

	public virtual void SetDrawTextStyle_Normal(UIDrawTexFontStyle textStyle)
	{
		mDrawTextStyle_Nonrmal = textStyle;
		UpdateTexture();
	}

	public virtual void SetDrawTextStyle_Hover(UIDrawTexFontStyle textStyle)
	{
		mDrawTextStyle_Hover = textStyle;
		UpdateTexture();
	}

	public virtual void SetDrawTextStyle_Press(UIDrawTexFontStyle textStyle)
	{
		mDrawTextStyle_Press = textStyle;
		UpdateTexture();
	}
	
	public virtual void SetBrothers(XMObject_TextBtn[] brothers)
	{
		// The array is kept by reference. SetState skips null entries and this object itself, so
		// the array may include this button.
		mBrothers = brothers;
    }

	/// <summary>
	/// Normal is the fallback for any state other than Hover or Pressed. A null result makes Draw
	/// skip drawing.
	/// </summary>
	protected virtual UIDrawTexFontStyle GetDrawTextStyle()
	{
		if (mCurState == XMObject_TextBtn.EState.Hover)
		{
			return mDrawTextStyle_Hover;
		}
		else if (mCurState == XMObject_TextBtn.EState.Pressed)
		{
			return mDrawTextStyle_Press;
		}
		
		return mDrawTextStyle_Nonrmal;
	}

	protected virtual Rect GetDrawTextUnityRect()
	{
		Rect rect = GetRect();
		// Normal state, or an element that is not an XMElement_TextBtn, leaves the object rect
		// unchanged.
		if (mCurState == XMObject_TextBtn.EState.Normal)
		{
			return rect;
		}
		
		XMElement_TextBtn elem = GetElement() as XMElement_TextBtn;
		if (elem == null)
		{
			return rect;
		}
		
		if (mCurState == XMObject_TextBtn.EState.Hover)
		{
			// The rect is first grown to fit the text in the hover style, and the hover transform
			// is then applied to that grown rect.
			rect = _ExtendsDrawRect(rect, mDrawTextStyle_Nonrmal, mDrawTextStyle_Hover);
			return _GetStateDrawRect(rect, elem.GetTextBtnModStyle_Hover());
		}
		else if (mCurState == XMObject_TextBtn.EState.Pressed)
		{
			rect = _ExtendsDrawRect(rect, mDrawTextStyle_Nonrmal, mDrawTextStyle_Press);
			return _GetStateDrawRect(rect, elem.GetTextBtnModStyle_Press());
		}
		
		return rect;
	}

	private Rect _ExtendsDrawRect(Rect rect, UIDrawTexFontStyle normalStyle, UIDrawTexFontStyle modifyStyle)
	{
		// With empty text or either style null, there is nothing to measure, so the rect is
		// returned as is.
		if (string.IsNullOrEmpty(GetText()) || normalStyle == null || modifyStyle == null)
		{
			return rect;
		}
		
		if (normalStyle.IsNeedExtendDrawRect(modifyStyle))
		{
			Vector2 textSize = UIXMLabel.CalcTextSize(GetText(), modifyStyle);
			// Each dimension only grows and never shrinks. For example, a 100x20 rect with text
			// measuring 120x18 becomes 120x20.
			rect.width = textSize.x > rect.width ? textSize.x : rect.width;
			rect.height = textSize.y > rect.height ? textSize.y : rect.height;
		}
		
		return rect;
	}

	private Rect _GetStateDrawRect(Rect rect, XMTextBtnModStyle modStyle)
	{
		if (modStyle == null)
		{
			return rect;
		}
		
		if (modStyle.mXMSBeTransform == null)
		{
			return rect;
		}
		
		// Move shifts the rect and keeps its size. Scale pushes every edge outward by the deltas.
		// Any other transform type leaves the rect alone.
		if (modStyle.mXMSBeTransform.GetTrfmType() == XMSBeTransform.EType.Move)
		{
			rect.x += modStyle.mXMSBeTransform.GetHorizontalDelta();
			rect.y += modStyle.mXMSBeTransform.GetVerticalDelta();
		}
		else if (modStyle.mXMSBeTransform.GetTrfmType() == XMSBeTransform.EType.Scale)
		{
			// Setting xMin keeps xMax, and setting xMax keeps xMin. With a horizontal delta of 5,
			// x=10 and width=100 become x=5 and width=110.
			rect.xMin -= modStyle.mXMSBeTransform.GetHorizontalDelta();
			rect.yMin -= modStyle.mXMSBeTransform.GetVerticalDelta();
			rect.xMax += modStyle.mXMSBeTransform.GetHorizontalDelta();
			rect.yMax += modStyle.mXMSBeTransform.GetVerticalDelta();
		}
		
		return rect;
	}
	
	protected virtual void UpdateButtonState()
	{
		// Pressed needs both the hover and press flags. Every other combination resets the state
		// to Normal.
		if (mIsStateHover && mIsStatePress)
		{
			SetState(XMObject_TextBtn.EState.Pressed);
		}
		else
		{
			SetState(XMObject_TextBtn.EState.Normal);
        }
    }

	protected virtual void SetState(XMObject_TextBtn.EState state)
	{
		// The own state is set first. Brothers then get Atom_SetState, which does not propagate
		// again, so siblings that list each other cannot recurse.
		Atom_SetState(state);
		
		if (mBrothers != null)
		{
			XMObject_TextBtn btn = null;
			for (int i = 0; i < mBrothers.Length; i++)
			{
				btn = mBrothers[i];
				if (btn == null)
				{
					continue;
				}
				
				if (RuntimeServices.EqualityOperator(btn, this))
				{
					continue;
				}
				
				btn.Atom_SetState(state);
			}
		}
	}

	protected virtual void Atom_SetState(XMObject_TextBtn.EState state)
	{
		mCurState = state;
	}

	/// <summary>
	/// These helpers let a null style still produce texture settings: an empty font name, size 0
	/// and FontStyle.Normal.
	/// </summary>
	string GetFontName(UIDrawTexFontStyle style)
	{
		return style == null ? string.Empty : style.GetFontName();
	}

	int GetFontSize(UIDrawTexFontStyle style)
	{
		return style == null ? 0 : style.GetFontSize();
	}

	FontStyle GetFontStyle(UIDrawTexFontStyle style)
	{
		return style == null ? UnityEngine.FontStyle.Normal : style.GetFontStyle();
	}

	bool IsBold(UIDrawTexFontStyle style)
	{
		// Bold covers both Bold and BoldAndItalic, and IsItalic below treats BoldAndItalic the
		// same way.
		if (GetFontStyle(style) == UnityEngine.FontStyle.Bold || GetFontStyle(style) == UnityEngine.FontStyle.BoldAndItalic)
		{
			return true;
		}
		
		return false;
	}

	bool IsItalic(UIDrawTexFontStyle style)
	{
		if (GetFontStyle(style) == UnityEngine.FontStyle.Italic || GetFontStyle(style) == UnityEngine.FontStyle.BoldAndItalic)
		{
			return true;
		}
		
		return false;
	}

	protected virtual UnityFontTexture GetDrawFontTexture()
	{
		if (mCurState == XMObject_TextBtn.EState.Hover)
		{
			return mTexture_Hover;
		}
		else if (mCurState == XMObject_TextBtn.EState.Pressed)
		{
			return mTexture_Press;
		}
		
		return mTexture_Normal;
	}

	void DeleteTexutre()
	{
		// Each texture is destroyed and then nulled, so a later CreateTexture would build a fresh
		// one instead of reusing it.
		if (mTexture_Normal != null) mTexture_Normal.Destroy();
		mTexture_Normal = null;
		if (mTexture_Hover != null) mTexture_Hover.Destroy();
		mTexture_Hover = null;
		if (mTexture_Press != null) mTexture_Press.Destroy();
		mTexture_Press = null;
    }

	void CreateTexture()
	{
		// Only missing textures are built. Each is bounded by the object's current width and
		// height and set to a single line.
		if (mTexture_Normal == null)
		{
			mTexture_Normal = new UnityFontTexture();
			mTexture_Normal.Text = mText;
			mTexture_Normal.FontName = GetFontName(mDrawTextStyle_Nonrmal);
			mTexture_Normal.FontSize = GetFontSize(mDrawTextStyle_Nonrmal);
			mTexture_Normal.IsBold = IsBold(mDrawTextStyle_Nonrmal);
			mTexture_Normal.IsItalic = IsItalic(mDrawTextStyle_Nonrmal);
			mTexture_Normal.MaxWidthPixels = GetWidth();
			mTexture_Normal.MaxHeightPixels = GetHeight();
			mTexture_Normal.IsSingleline = true;
		}
		
		if (mTexture_Hover == null)
		{
			mTexture_Hover = new UnityFontTexture();
			mTexture_Hover.Text = mText;
			mTexture_Hover.FontName = GetFontName(mDrawTextStyle_Hover);
			mTexture_Hover.FontSize = GetFontSize(mDrawTextStyle_Hover);
			mTexture_Hover.IsBold = IsBold(mDrawTextStyle_Hover);
			mTexture_Hover.IsItalic = IsItalic(mDrawTextStyle_Hover);
			mTexture_Hover.MaxWidthPixels = GetWidth();
			mTexture_Hover.MaxHeightPixels = GetHeight();
			mTexture_Hover.IsSingleline = true;
		}
		
		if (mTexture_Press == null)
		{
			mTexture_Press = new UnityFontTexture();
			mTexture_Press.Text = mText;
			mTexture_Press.FontName = GetFontName(mDrawTextStyle_Press);
			mTexture_Press.FontSize = GetFontSize(mDrawTextStyle_Press);
			mTexture_Press.IsBold = IsBold(mDrawTextStyle_Press);
			mTexture_Press.IsItalic = IsItalic(mDrawTextStyle_Press);
			mTexture_Press.MaxWidthPixels = GetWidth();
			mTexture_Press.MaxHeightPixels = GetHeight();
			mTexture_Press.IsSingleline = true;
		}
    }

	void UpdateTexture()
	{
		// Max width and height are not touched here. OnSizeChanged keeps those in step.
		if (mTexture_Normal != null)
		{
			mTexture_Normal.Text = mText;
			mTexture_Normal.FontName = GetFontName(mDrawTextStyle_Nonrmal);
			mTexture_Normal.FontSize = GetFontSize(mDrawTextStyle_Nonrmal);
			mTexture_Normal.IsBold = IsBold(mDrawTextStyle_Nonrmal);
			mTexture_Normal.IsItalic = IsItalic(mDrawTextStyle_Nonrmal);
			mTexture_Normal.IsSingleline = true;
		}
		
		if (mTexture_Hover != null)
		{
			mTexture_Hover.Text = mText;
			mTexture_Hover.FontName = GetFontName(mDrawTextStyle_Hover);
			mTexture_Hover.FontSize = GetFontSize(mDrawTextStyle_Hover);
			mTexture_Hover.IsBold = IsBold(mDrawTextStyle_Hover);
			mTexture_Hover.IsItalic = IsItalic(mDrawTextStyle_Hover);
			mTexture_Hover.IsSingleline = true;
		}
		
		if (mTexture_Press != null)
		{
			mTexture_Press.Text = mText;
			mTexture_Press.FontName = GetFontName(mDrawTextStyle_Press);
			mTexture_Press.FontSize = GetFontSize(mDrawTextStyle_Press);
			mTexture_Press.IsBold = IsBold(mDrawTextStyle_Press);
			mTexture_Press.IsItalic = IsItalic(mDrawTextStyle_Press);
			mTexture_Press.IsSingleline = true;
		}
    }

	void TickTexture(UnityFontTexture tex)
	{
		// Empty text or an object that is not really visible skips the work, so hidden buttons do
		// not regenerate textures.
		if (string.IsNullOrEmpty(mText))
		{
			return;
		}
		
		if (!IsRealVisible())
		{
			return;
		}
		
		// Only dirty textures are regenerated. A failed update is logged and the texture is still
		// drawn by Draw.
		if (tex != null && tex.IsDirty)
		{
			if (!tex.Update())
			{
				DebugLog.Error(GetType(), "can not update texture!");
			}
		}
    }

	protected virtual void RaiseButtonClick(int fingerIndex)
	{
		// Without a host the click is dropped.
		if (mHost != null)
		{
			mHost.XMObjectHost_OnTextBtnClick(this, fingerIndex);
		}
    }

	public override void Init()
	{
        base.Init();
		CreateTexture();
    }

	protected override void Draw(UiRenderState renderState)
	{
		UnityEngine.EventType curEvent = renderState.GetCurEvent();
		// Drawing happens only on Repaint events. Layout and input events return early.
		if (curEvent != UnityEngine.EventType.Repaint)
		{
			return;
		}
		
		if (string.IsNullOrEmpty(mText))
		{
			return;
		}
		
		// Both the style and the texture must exist for the current state, otherwise nothing is
		// drawn.
		UIDrawTexFontStyle style = GetDrawTextStyle();
		if (style == null)
		{
			return;
		}
		
		UnityFontTexture texture = GetDrawFontTexture();
		if (texture == null)
		{
			return;
		}
		
		TickTexture(texture);
		
		// The rect is computed at draw time, so a state change shows up on the next repaint.
		UIDraw.DrawTexFont(GetDrawTextUnityRect(), texture, style);
    }

	public override void OnBeforeDestroy()
	{
		base.OnBeforeDestroy();
		DeleteTexutre();
    }

	public override void OnProcessResume()
	{
		// Existing textures are only marked dirty here. TickTexture rebuilds them during the next
		// visible Draw.
		if (mTexture_Normal != null) mTexture_Normal.DirtyTexture();
		if (mTexture_Hover != null) mTexture_Hover.DirtyTexture();
		if (mTexture_Press != null) mTexture_Press.DirtyTexture();
    }

	protected override void OnSizeChanged()
	{
		// Each existing texture takes the new object size as its bounds. Textures created later
		// read the size in CreateTexture.
		if (mTexture_Normal != null)
		{
			mTexture_Normal.MaxWidthPixels = GetWidth();
			mTexture_Normal.MaxHeightPixels = GetHeight();
		}
		
		if (mTexture_Hover != null)
		{
			mTexture_Hover.MaxWidthPixels = GetWidth();
			mTexture_Hover.MaxHeightPixels = GetHeight();
		}
		
		if (mTexture_Press != null)
		{
			mTexture_Press.MaxWidthPixels = GetWidth();
			mTexture_Press.MaxHeightPixels = GetHeight();
		}
	}

	public override void Main()
    {
    }
}
