/*
 * Sets up and scrolls the animated direction arrows on a race track. LoadIndicator finds objects
 * tagged ZhiShi, mirrors one material for the track direction and shares it across them, then does
 * the same without animation for objects tagged LuBiao. Update scrolls the shared material's
 * texture offset each frame until OnEndScene drops the reference, after which Update does nothing
 * until the next load.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public class IndicatorManager
{
    readonly private string INDICATOR_PATH;
    
    private static IndicatorManager mInstance = null;

    private GameObject mIndicatorObj = null;

    /// <summary>
    /// Holds the material shared by every arrow; Update animates only while this is set, so it
    /// works as the animation's on switch.
    /// </summary>
    private Material mCurrentIndicatorMaterial;
    
    private Vector2 mAnimOffset;
    
    public IndicatorManager()
    {
        INDICATOR_PATH = "Indicator/";
    }

    static public IndicatorManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new IndicatorManager();
        }

        return mInstance;
    }
    
    
    virtual public void OnEndScene()
    {
        if (mCurrentIndicatorMaterial)
            mCurrentIndicatorMaterial = null;
            
        // Resetting the offset means the next track's arrows start scrolling from zero.
        mAnimOffset = Vector2.zero;
    }

    virtual public void LoadIndicator(string levelName)
    {
        if (string.IsNullOrEmpty(levelName)) return;

        GameObject[] indicators = GameObject.FindGameObjectsWithTag("ZhiShi");
        if (indicators == null || indicators.Length == 0)
        {
            DebugLog.Error("Missing Indicator");

            return;
        }

        // The first tagged object's material is copied onto every arrow so one offset animates
        // them all.
        MeshRenderer mr = indicators[0].GetComponent<MeshRenderer>();

        if (!mr)
        {
            DebugLog.Error("Missing Indicator Matrial");

            return;
        }
        
        // The offset restarts at zero so that a previous scene's scroll position does not carry
        // over to the new arrows.
        mAnimOffset = Vector2.zero;

        // Reading a renderer's material gives that renderer its own instance, so the scale and
        // offset set below leave the shared asset unchanged.
        Material material = mr.material;

        // A negative horizontal scale mirrors the arrow texture when the track runs backward.
        material.mainTextureScale = new Vector2(Singleton<LevelManager>.Instance().IsForward() ? 1 : -1, 1);
        
        material.mainTextureOffset = mAnimOffset;
        
        for(int i = 0; i < indicators.Length; i++)
        {
            mr = indicators[i].GetComponent<MeshRenderer>();

            if (!mr)
            {
                continue;
            }

            mr.material = material;
        }

        mCurrentIndicatorMaterial = material;
        
        // Road signs are set up only after the arrows succeed; a missing ZhiShi object or renderer
        // returns earlier and leaves the signs unflipped.
        UpdateLuBiao();
    }
    
    virtual public void Update(float deltaTime)
    {
        if(!mCurrentIndicatorMaterial) return;
        
        // The offset scrolls two texture widths per second and wraps into 0 to 1; 0.9 plus 0.3
        // becomes 0.2.
        mAnimOffset.x += deltaTime * 2;
        
        if(mAnimOffset.x > 1)
        {
            mAnimOffset.x -= 1;
        }
        
        mCurrentIndicatorMaterial.mainTextureOffset = mAnimOffset;
    }
    
    
    private void UpdateLuBiao()
    {
        // Unlike the arrow material, this one is not stored, so Update never animates the signs.
        GameObject[] indicators = GameObject.FindGameObjectsWithTag("LuBiao");
        if (indicators == null || indicators.Length == 0)
        {
            DebugLog.Error("Missing Indicator");

            return;
        }

        MeshRenderer mr = indicators[0].GetComponent<MeshRenderer>();

        if (!mr)
        {
            DebugLog.Error("Missing LuBiao Matrial");

            return;
        }

        Material material = mr.material;
        
        // Road signs flip vertically rather than horizontally for backward tracks and are not
        // animated.
        material.mainTextureScale = new Vector2(1, Singleton<LevelManager>.Instance().IsForward() ? 1 : -1);
        
        for(int i = 0; i < indicators.Length; i++)
        {
            mr = indicators[i].GetComponent<MeshRenderer>();

            if (!mr)
            {
                continue;
            }

            mr.material = material;
        }
    }

	virtual public void Main()
	{
	}
}
