/*
 * Draws one rectangle, either textured or flat-coloured, with the immediate-mode GL API. DoRender
 * turns the destination rectangle into the 0..1 coordinates that GL.LoadOrtho uses. It either
 * scales from a fixed 1200x720 layout or keeps pixel sizes and applies the UnityQuadResolution
 * align and stretch options against the real screen. A texture quad binds its UnityTexture's
 * material and tints vertices from the optional ColorRect, falling back to white. A colour quad
 * uses one shared alpha-blended material that is built on first use.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;



//////////////////////
///
///  This is used for quad rendering!!
///	 Can handle both color and texture rendering
///  
///	Render into a 1200x720 resolution coordinate
///
//////////////////////



//////////
///
///		Aligning options for the object
///
//////////
public enum UnityQuadAlign_Horizontal
{
	Left,
	/// <summary>
	/// Right makes DoRender shift x by Screen.width - 1200, keeping the same margin from the right
	/// edge.
	/// </summary>
	Right
}
//////////
///
///		Aligning options for the object
///
//////////
public enum UnityQuadAlign_Vertical
{
	Top,
	/// <summary>
	/// Bottom shifts y by Screen.height - 720.
	/// </summary>
	Bottom
}	
//////////
///
///		Extend the width of the object or not
///
//////////
public enum UnityQuadSize_Horizontal
{
	None,
	/// <summary>
	/// Full grows the width by Screen.width - 1200.
	/// </summary>
	Full
}
//////////
///
///		Extend the height of the object or not
///
//////////
public enum UnityQuadSize_Vertical
{
	None,
	/// <summary>
	/// Full grows the height by Screen.height - 720.
	/// </summary>
	Full
}


/// <summary>
/// Holds one colour per corner, and the constructor gives all four the same colour. The corners are
/// fields, so their alpha channels can be set in place.
/// </summary>
[Serializable]
public class ColorRect
{
	public Color topLeft;
	public Color topRight;
	public Color bottomLeft;
	public Color bottomRight;
	public ColorRect(Color color)
	{
		topLeft = color;
		topRight = color;
		bottomLeft = color;
		bottomRight = color;
	}
}
/// <summary>
/// Read by DoRender only when a quad does not scale with resolution. The defaults keep the
/// rectangle at its layout position and size.
/// </summary>
[Serializable]
public class UnityQuadResolution
{
	public UnityQuadAlign_Horizontal _AlignHorizontal;
	public UnityQuadAlign_Vertical _AlignVertical;
	public UnityQuadSize_Horizontal _SizeHorizontal;
	public UnityQuadSize_Vertical _SizeVertical;
	
	public UnityQuadResolution()
	{
		// Default setting
		_AlignHorizontal = UnityQuadAlign_Horizontal.Left;
		_AlignVertical = UnityQuadAlign_Vertical.Top;
		_SizeHorizontal = UnityQuadSize_Horizontal.None;
		_SizeVertical = UnityQuadSize_Vertical.None;
	}
	/// <summary>
	/// Copies all four options into a separate instance, so later changes to one do not reach the
	/// other.
	/// </summary>
	public UnityQuadResolution(UnityQuadResolution other)
	{
		_AlignHorizontal = other._AlignHorizontal;
		_AlignVertical = other._AlignVertical;
		_SizeHorizontal = other._SizeHorizontal;
		_SizeVertical = other._SizeVertical;
	}
}

[Serializable]
public class UnityQuad
{
	// Make the GL alpha blending work
	private static Material mColorMaterial;
	private Rect mDestRect;
	private Rect mTextureRect;
	private ColorRect mColorRect;
	private UnityTexture mUnityTexture;
	private bool mScaleWithResolution;
	/// <summary>
	/// Each quad gets its own instance, so SetResolutionAlign and SetResolutionSize affect only
	/// this quad.
	/// </summary>
	private UnityQuadResolution mResolutionSetting;
	
	
	/// <summary>
	/// With no ColorRect, a texture quad draws with white vertex colours.
	/// </summary>
	public UnityQuad(Rect destRect, Rect textureRect, UnityTexture texture, bool scaleWithResolution)
	{
		mDestRect = destRect;
		mTextureRect = textureRect;
		mUnityTexture = texture;
		mScaleWithResolution = scaleWithResolution;
		mResolutionSetting = new UnityQuadResolution();
		
		// Unused for texture
		mColorRect = null;
	}
	/// <summary>
	/// Colour quads always scale with resolution and leave the texture rect empty. A colour quad
	/// draws only while it has a ColorRect.
	/// </summary>
	public UnityQuad(Rect destRect, Color color)
	{		
		mDestRect = destRect;
		mTextureRect = new Rect(0, 0, 0, 0);
		mUnityTexture = null;
		mScaleWithResolution = true;
		mResolutionSetting = new UnityQuadResolution();
		
		// Just set the vertex color
		SetVertexColor(color);
	}
	
	/// <summary>
	/// Has an effect only when no ColorRect exists yet. An existing colour stays until
	/// ClearVertexColor runs.
	/// </summary>
	public virtual void  SetVertexColor(Color color)
	{
		if (mColorRect == null)
			mColorRect = new ColorRect(color);
	}
	
	/// <summary>
	/// Creates an opaque white ColorRect when none exists, so a texture quad keeps its texture
	/// colours and only gains the alpha.
	/// </summary>
	public virtual void  SetVertexAlpha(float alpha)
	{
		if (mColorRect == null)
			mColorRect = new ColorRect(Color.white);
		
		mColorRect.topLeft.a = alpha;
		mColorRect.topRight.a = alpha;
		mColorRect.bottomLeft.a = alpha;
		mColorRect.bottomRight.a = alpha;
	}
	
	public virtual void  ClearVertexColor()
	{
		if (mColorRect != null)
			mColorRect = null;
	}
	
	public virtual void  SetResolutionAlign(UnityQuadAlign_Horizontal horizontal, UnityQuadAlign_Vertical vertical)
	{
		mResolutionSetting._AlignHorizontal = horizontal;
		mResolutionSetting._AlignVertical = vertical;
	}
	
	public virtual void  SetResolutionSize(UnityQuadSize_Horizontal horizontal, UnityQuadSize_Vertical vertical)
	{
		mResolutionSetting._SizeHorizontal = horizontal;
		mResolutionSetting._SizeVertical = vertical;
	}
	
	/// <summary>
	/// In scaled mode, destRect is in 1200x720 layout units, and y is flipped because LoadOrtho
	/// puts 0 at the bottom. For example, Rect(600,360,120,72) gives LT (0.5, 0.5) and RB (0.6,
	/// 0.4).
	/// </summary>
	public virtual void  DoRender()
	{
		Vector2 pointLT = new Vector2();
		Vector2 pointRB = new Vector2();
		
		Rect tempRect = new Rect();
		
		if (mScaleWithResolution == true)
		{
			pointLT = new Vector2(mDestRect.xMin / 1200.0f, 1 - mDestRect.yMin / 720.0f);
			pointRB = new Vector2(mDestRect.xMax / 1200.0f, 1 - mDestRect.yMax / 720.0f);
		}
		else
		{
			// Unscaled mode works in pixels. For example, on a 1280-wide screen with Right
			// alignment, x=1100 becomes 1180, which is then divided by 1280.
			tempRect = mDestRect;
			
			if (mResolutionSetting._AlignHorizontal == UnityQuadAlign_Horizontal.Right)
				tempRect.x += (Screen.width - 1200);
			
			if (mResolutionSetting._AlignVertical == UnityQuadAlign_Vertical.Bottom)
				tempRect.y += (Screen.height - 720);
			
			if (mResolutionSetting._SizeHorizontal == UnityQuadSize_Horizontal.Full)
				tempRect.width += (Screen.width - 1200);
			
			if (mResolutionSetting._SizeVertical == UnityQuadSize_Vertical.Full)
				tempRect.height += (Screen.height - 720);
			
			pointLT = new Vector2(tempRect.xMin / (float)Screen.width, 1 - tempRect.yMin / (float)Screen.height);
			pointRB = new Vector2(tempRect.xMax / (float)Screen.width, 1 - tempRect.yMax / (float)Screen.height);
		}
        
		// Draw some texture
		if (mUnityTexture != null)
		{
			// Select the shader
			mUnityTexture.SetActive();
			
			// The modelview is reset to identity, so any scale matrix set beforehand does not
			// apply inside this push/pop.
			GL.PushMatrix();
			GL.LoadIdentity();
			GL.LoadOrtho();
			
			GL.Begin(GL.QUADS);
			
			// The texture rect is in 0..1 UV units and its y is flipped like the vertices, so the
			// rect's top edge maps to the top of the quad.
			GL.TexCoord2(mTextureRect.xMin, 1 - mTextureRect.yMin);
			GL.Color(mColorRect == null ? Color.white : mColorRect.topLeft);
			GL.Vertex3(pointLT.x, pointLT.y, (float)0);
			
			GL.TexCoord2(mTextureRect.xMax, 1 - mTextureRect.yMin);
			GL.Color(mColorRect == null ? Color.white : mColorRect.topRight);
			GL.Vertex3(pointRB.x, pointLT.y, (float)0);
			
			GL.TexCoord2(mTextureRect.xMax, 1 - mTextureRect.yMax);
			GL.Color(mColorRect == null ? Color.white : mColorRect.bottomRight);
			GL.Vertex3(pointRB.x, pointRB.y, (float)0);
			
			GL.TexCoord2(mTextureRect.xMin, 1 - mTextureRect.yMax);
			GL.Color(mColorRect == null ? Color.white : mColorRect.bottomLeft);
			GL.Vertex3(pointLT.x, pointRB.y, (float)0);
			
			GL.End();
			
			GL.PopMatrix();
		}
		else if (mColorRect != null)
		{
			// Builds the shared material on the first colour draw. Later calls reuse it.
			CreateColorMaterial();
			
			mColorMaterial.SetPass(0);
			
			GL.PushMatrix();
			GL.LoadIdentity();
			GL.LoadOrtho();
			
			GL.Begin(GL.QUADS);
			
			GL.Color(mColorRect.topLeft);
			GL.Vertex3(pointLT.x, pointLT.y, (float)0);
			
			GL.Color(mColorRect.topRight);
			GL.Vertex3(pointRB.x, pointLT.y, (float)0);
			
			GL.Color(mColorRect.bottomRight);
			GL.Vertex3(pointRB.x, pointRB.y, (float)0);
			
			GL.Color(mColorRect.bottomLeft);
			GL.Vertex3(pointLT.x, pointRB.y, (float)0);
			
			GL.End();
			
			GL.PopMatrix();
		}
	}
	
	/// <summary>
	/// The shader text blends by source alpha and turns off depth writes, culling and fog.
	/// HideAndDontSave keeps the material and its shader out of the hierarchy and out of saved
	/// scenes.
	/// </summary>
	private static void  CreateColorMaterial()
	{
		if (!mColorMaterial)
		{
			mColorMaterial = new Material((("Shader \"Lines/Colored Blended\" {" + "SubShader { Pass { " + " Blend SrcAlpha OneMinusSrcAlpha " + " ZWrite Off Cull Off Fog { Mode Off } " + " BindChannels {" + " Bind \"vertex\", vertex Bind \"color\", color }") + "} } }"));
			
			mColorMaterial.hideFlags = HideFlags.HideAndDontSave;
			mColorMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}

    public virtual void Main(){}
}
