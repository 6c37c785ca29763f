/*
 * Wraps one Texture2D in a Material built from a shader picked by EUnityTexShader. Shaders are
 * cached by the enum's integer value in a static array. InitShader must run before any texture is
 * created, because GetShader indexes that array directly. UnityQuad draws through SetActive, and
 * CreateEmpty hands out one shared 1x1 clear texture.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class UnityTexture
{
	private static Shader[] mShader;
	/// <summary>
	/// Created by the first CreateEmpty call and shared by every caller after that.
	/// </summary>
	private static UnityTexture mEmptyTexture = null;
	private int mWidth = 0;
	private int mHeight = 0;
	/// <summary>
	/// Stays unset until a load succeeds. Each instance loads at most once, and a second attempt
	/// only logs an error.
	/// </summary>
	private Material mMaterial;
	
	
	public UnityTexture(){}
	
	public UnityTexture(string path, EUnityTexShader shader)
	{
		LoadFromResource(path, shader);
	}
	
	public static UnityTexture CreateEmpty()
	{
		if (mEmptyTexture == null)
		{
			mEmptyTexture = new UnityTexture();
			mEmptyTexture.CreateEmptyTexture();
		}
		
		return mEmptyTexture;
	}
    
	public virtual void  CreateEmptyTexture()
	{
		if (mMaterial)
		{
			Debug.LogError("already load material!!");
		}
		else
		{
			// The pixel is set and applied so the GPU copy holds the
			// clear colour.
			Texture2D tex = new Texture2D(1, 1, TextureFormat.RGBA32, true);
			tex.SetPixel(0, 0, Color.clear);
			// Apply uploads the clear pixel to the GPU copy.
			tex.Apply();
			
			if (!tex)
				return;
			
			mWidth = tex.width;
			mHeight = tex.height;
			
			// Default shader
			Shader shader = GetShader(EUnityTexShader.AlphaBlend);
			
			if (!shader)
			{
				Debug.LogError("Can't Find shader: " + EUnityTexShader.AlphaBlend);
			}
			else
			{
				// Create material
				mMaterial = new Material(shader);
				mMaterial.mainTexture = tex;
			}
		}
	}
	
	public virtual void  LoadFromResource(string path, EUnityTexShader shader)
	{
		if (mMaterial)
		{
			Debug.LogError("already load material!!");
		}
		else
		{
			Texture2D tex = ObjectLoader.LoadTexture2D(path);
			
			if (!tex)
			{
				Debug.LogError("Can't load texture " + path);
			}
			else
			{
				// The size is recorded before the shader lookup, so it is set even when the
				// material is not created.
				mWidth = tex.width;
				mHeight = tex.height;
				
				Shader shaderPtr = GetShader(shader);
				
				if (!shaderPtr)
				{
					Debug.LogError("Can't Find shader: " + shader);
				}
				else
				{
					// Create material
					mMaterial = new Material(shaderPtr);
					mMaterial.mainTexture = tex;
				}
			}
		}
	}
	
	public virtual void  SetMatColor(Color col)
	{
		// Sets the material's "_TintColor" property, which has an effect only if the chosen shader
		// reads it.
		mMaterial.SetColor("_TintColor", col);
	}
	
	public virtual void  SetActive()
	{
		// Binds pass 0 of the material for the GL drawing that follows.
		mMaterial.SetPass(0);
	}

	public virtual int GetWidth()
	{
		return mWidth;
	}
	public virtual int GetHeight()
	{
		return mHeight;
	}
	
	public virtual float GetWidth_f()
	{
		return mWidth;
	}
	public virtual float GetHeight_f()
	{
		return mHeight;
	}
	
	///
	///
	///		Static
	///
	///
	public static void  InitShader()
	{
		// Repeat calls keep the existing cache.
		if (mShader != null)
			return;
		
		// One slot for each shader name listed in GetShaderName.
		mShader = new Shader[5];
		
		for (int i = 0; i < 5; i++)
		{
			mShader[i] = null;
		}
	}

	private static Shader GetShader(EUnityTexShader shader)
	{
		// An empty slot, or one whose shader was destroyed, falls through to Shader.Find. If Find
		// returns nothing, the next call looks again.
		if (mShader[(int)shader])
		{
			return mShader[(int)shader];
		}
		else
		{
			mShader[(int)shader] = Shader.Find(GetShaderName(shader));
			return mShader[(int)shader];
		}
	}
	
	private static string GetShaderName(EUnityTexShader shader)
	{
		switch (shader)
		{
			// An unlisted value falls through to the Normal shader name below.
			default:
				break;
			
			case EUnityTexShader.Normal:
				return "FendaVex/Script/EffectTexture";
			
			case EUnityTexShader.AlphaBlend:
				return "FendaVex/Script/EffectTextureAlphaBlend";
			
			case EUnityTexShader.AlphaBlend_VertexAlpha:
				return "FendaVex/Script/EffectTextureAlphaBlend_VertexAlpha";
			
			case EUnityTexShader.AlphaBlend_VertexColor:
				return "FendaVex/Script/EffectTextureAlphaBlend_VertexColor";
			
			case EUnityTexShader.Additive:
				return "FendaVex/Script/EffectTextureAdditive";
		}
		
		return "FendaVex/Script/EffectTexture";
	}

	public virtual void Main(){}
}
