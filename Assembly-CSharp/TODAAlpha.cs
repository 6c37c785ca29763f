/*
 * Fades tagged objects by their distance to Camera.main, writing the alpha of each child renderer
 * material that has a _Diffuse color. Alpha is 1 at mDistFloor or closer and 0 at mDistCeil or
 * farther, linear in between.
 */
using System;
using UnityEngine;
using CarPhy;


[System.Serializable]
public class TODAAlpha : TODistanceAnimation
{
    protected float mDistCeil;
    protected float mDistFloor;
    
    public TODAAlpha ()
    {
        mDistCeil = 1f;
    }
        
    protected override void Animate (GameObject obj)
    {
        if (obj == null) { return; }
    }
        
    protected override void SuspendAnimate (GameObject obj)
    {
        if (obj == null) { return; }
        if (Camera.main == null) { return; }
        
        float dist = (obj.transform.position - Camera.main.transform.position).magnitude;
        
        // With floor 3 and ceil 15, a distance of 9 gives ratio 0.5 and alpha 0.5; the defaults
        // here, floor 0 and ceil 1, fade over the first unit.
        float ratio = Mathf.Clamp ((dist - mDistFloor) / (mDistCeil - mDistFloor), 0, 1);
        float alpha = Mathf.Lerp (1, 0, ratio);
        
        Renderer[] renders = obj.GetComponentsInChildren<Renderer> () as Renderer[];
        if (renders != null)
        {
            foreach (Renderer render in renders)
            {
                if (render.material != null && render.material.HasProperty ("_Diffuse"))
                {
                    Color color = render.material.GetColor ("_Diffuse");
                    color.a = alpha;
                    
                    render.material.SetColor ("_Diffuse", color);
                }
            }
        }
    }
}
