/*
 * Tag object base for distance-driven effects: both the normal and suspended updates call
 * SuspendAnimate on every tagged GameObject, which subclasses override; the base hooks do nothing.
 */
using System;
using UnityEngine;
using CarPhy;


[System.Serializable]
public class TODistanceAnimation : TagObject
{
    public TODistanceAnimation ()
    {
    }
    
    public override void InternalUpdate (float deltaTime)
    {
                
        foreach (GameObject obj in mObjects)
        {
            this.SuspendAnimate (obj);
        }
    }
        
    public override void InternalSuspendUpdate (float deltaTime)
    {
                
        foreach (GameObject obj in mObjects)
        {
            this.SuspendAnimate (obj);
        }
    }
        
    protected virtual void Animate (GameObject obj)
    {
        if (obj == null) { return; }
    }
        
    protected virtual void SuspendAnimate (GameObject obj)
    {
    }
}
