/*
 * Keeps an ordered list of UnityQuads and a list of UnityTextures. The AddQuad overloads create
 * quads and append them, and DoRender draws the list in order, so later quads cover earlier ones.
 * The list stays until ClearRenderList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;



//////////////////////
///
///  This is used for simple 2d rendering!!
///
//////////////////////


[Serializable]
public class UnityRenderer
{	
	/// <summary>
	/// Draw order is insertion order.
	/// </summary>
	private List<UnityQuad> mQuadList;
	/// <summary>
	/// Holds every texture made through CreateTexture. The shared empty texture is not added.
	/// </summary>
	private List<UnityTexture> mTextureList;
	
	
	public UnityRenderer()
	{
		mQuadList = new List<UnityQuad>();
		mTextureList = new List<UnityTexture>();
	}
	
	///////////////////////////////////
	
	public virtual UnityQuad AddQuad(Rect destRect, UnityTexture texture, bool scaleInResolution)
	{
		// (0,0,1,1) maps the whole texture onto the quad.
		return AddQuad (destRect, new Rect(0, 0, 1, 1), texture, scaleInResolution);
	}
	
	public virtual UnityQuad AddQuad(Rect destRect, Rect textureRect, UnityTexture texture, bool scaleInResolution)
	{
		UnityQuad quad = new UnityQuad(destRect, textureRect, texture, scaleInResolution);
		mQuadList.Add(quad);
		
		return quad;
	}
	
	public virtual UnityQuad AddQuad(Rect destRect, Rect textureRect, UnityTexture texture, bool scaleInResolution, float alpha)
	{
		UnityQuad quad = AddQuad(destRect, textureRect, texture, scaleInResolution);
		// On a texture quad this creates a white ColorRect carrying the alpha.
		quad.SetVertexAlpha(alpha);
		
		return quad;
	}
	
	public virtual UnityQuad AddQuad(Rect destRect, Color color)
	{
		UnityQuad quad = new UnityQuad(destRect, color);
		mQuadList.Add(quad);
		
		return quad;
	}
    
	public virtual UnityQuad AddQuad(Rect destRect, Color color, float alpha)
	{
		UnityQuad quad = AddQuad(destRect, color);
		quad.SetVertexAlpha(alpha);
		
		return quad;
	}
	
	public virtual int GetQuadCount()
	{
		return mQuadList.Count;
	}
	
	public virtual void  DoRender()
	{		
        foreach (UnityQuad item in mQuadList)
        {
            item.DoRender();
        }
	}
	
	public virtual void  ClearRenderList()
	{
		// Drops only the quads. Textures stay in mTextureList.
		mQuadList.Clear();
	}
	
	///////////////////////////////////
	
	public virtual UnityTexture CreateEmptyTexture()
	{
		// Returns the single shared empty texture instead of a new one.
		return UnityTexture.CreateEmpty();
	}
	
	public virtual UnityTexture CreateTexture(string path, EUnityTexShader shader)
	{
		UnityTexture tex = new UnityTexture(path, shader);
		mTextureList.Add(tex);
		
		return tex;
	}
    
	public virtual UnityTexture CreateTexture(string path)
	{
		return CreateTexture(path, EUnityTexShader.Normal);
	}
	
	public virtual void  DestroyTexture(UnityTexture texture)
	{
		// Removes only the list entry. Quads that hold this texture still draw with it.
		mTextureList.Remove(texture);
	}
	
	public virtual void  DestroyAllTextures()
	{
		mTextureList.Clear();
	}

	public virtual void Main(){}
}
