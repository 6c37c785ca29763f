/*
 * Draws a single line of text by keeping a font texture built from the text and a draw style. Init
 * creates the texture, and after that SetText and SetDrawTextStyle copy their changes into it.
 * Draw runs on Repaint events only: it rebuilds a dirty texture while the object is visible and
 * then draws it in the object's rect. A resize updates the texture's pixel bounds, a resume marks
 * it dirty, and destruction frees it.
 */
using System;
using UnityEngine;

//class XMObject_Text

/// <summary>
/// XMObject_Text
/// </summary> 

[System.Serializable]
public class XMObject_Text : XMObject
{
	string mText;

	UIDrawTexFontStyle mDrawTextStyle;

	UnityFontTexture mTexture;
	
	public XMObject_Text()
	{
		SetObjType(XMObject.EType.Text);

		mText = string.Empty;
		mDrawTextStyle = null;
		mTexture = null;
	}

	//仅用于Text类
	public virtual void SetText( string text )
	{
        // Before Init the texture is still null, so UpdateTexture does nothing; CreateTexture
        // copies the stored text in later.
        mText = text;
        UpdateTexture();
	}

	public virtual void SetDrawTextStyle( UIDrawTexFontStyle textStyle )
	{
        mDrawTextStyle = textStyle;
        UpdateTexture();
	}

	private string GetFontName()
	{
		// Without a style the texture gets an empty font name, size 0 and Normal style, so it is
		// neither bold nor italic.
		if ( mDrawTextStyle == null ) return string.Empty;
		return mDrawTextStyle.GetFontName();
	}
  	 
	private int GetFontSize()
	{
		if ( mDrawTextStyle == null ) return 0;
		return mDrawTextStyle.GetFontSize();
	}
	private FontStyle GetFontStyle()
	{
		if ( mDrawTextStyle == null ) return FontStyle.Normal;
		return mDrawTextStyle.GetFontStyle();
	}

	private bool IsBold()
	{
		return ( GetFontStyle() == FontStyle.Bold || GetFontStyle() == FontStyle.BoldAndItalic );
	}

	private bool IsItalic()
	{
		return ( GetFontStyle() == FontStyle.Italic || GetFontStyle() == FontStyle.BoldAndItalic );
	}

	private void DeleteTexutre()
	{
		if ( mTexture != null ) mTexture.Destroy();
		mTexture = null;
	}

	private void CreateTexture()
	{
		if ( mTexture == null )
		{
			mTexture = new UnityFontTexture();
			mTexture.Text = mText;
			mTexture.FontName = GetFontName();
			mTexture.FontSize = GetFontSize();
			mTexture.IsBold = IsBold();
			mTexture.IsItalic = IsItalic();
			mTexture.MaxWidthPixels = GetWidth();
			mTexture.MaxHeightPixels = GetHeight();
            mTexture.IsSingleline = true;
		}
	}

	/// <summary>
	/// Unlike CreateTexture, this leaves MaxWidthPixels and MaxHeightPixels alone; only
	/// OnSizeChanged updates them after creation.
	/// </summary>
	private void UpdateTexture()
	{
        if (mTexture != null)
        {
		    mTexture.Text = mText;
		    mTexture.FontName = GetFontName();
		    mTexture.FontSize = GetFontSize();
		    mTexture.IsBold = IsBold();
		    mTexture.IsItalic = IsItalic();
            mTexture.IsSingleline = true;
        }
	}

	private void TickTexture()
	{
        if (String.IsNullOrEmpty(mText)) return;

		if ( mTexture != null && mTexture.IsDirty )
		{
			// A dirty texture on a hidden object stays dirty and is rebuilt on the first Repaint
			// while it is visible.
			if ( IsRealVisible() == false ) return;
			
			if ( mTexture.Update() == false )
			{
				DebugLog.Error( GetType(), "can not update texture!" );
			}
		}
	}

	#region //----virtual functions of XMObject----
	
	public override void Init()
	{
		base.Init();
		CreateTexture();
	}

	protected override void Draw( UiRenderState renderState )
	{
		EventType eventType = renderState.GetCurEvent();
		
		//只在Repaint事件中绘制, 不在那个什么Layout事件中绘制
		if ( eventType != EventType.Repaint ) return;


        if (String.IsNullOrEmpty(mText)) return;
		if ( mDrawTextStyle == null ) return;
		// Draw does nothing before Init has created the texture, even when the text and style are
		// set.
		if ( mTexture == null ) return;

		TickTexture();
        UIDraw.DrawTexFont(GetRect(), mTexture, mDrawTextStyle);
	}

	public override void OnBeforeDestroy()
	{
		base.OnBeforeDestroy();
		DeleteTexutre();
	}

	public override void OnProcessResume()
	{
        // Marking the texture dirty makes the next visible Draw rebuild it through TickTexture.
        if (mTexture != null) mTexture.DirtyTexture();
	}
	
	protected override void OnSizeChanged()
	{
		if ( mTexture != null )
		{
			mTexture.MaxWidthPixels = GetWidth();
			mTexture.MaxHeightPixels = GetHeight();
		}
	}

	#endregion

    public override void Main()
    {

    }
	
}
