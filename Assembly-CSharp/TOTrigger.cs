/*
 * Base for trigger tag objects: initialization moves every tagged GameObject onto the PhsTrigger
 * layer and attaches, if missing, a TagObjectBehaviour bound to this tag object.
 */
using System;
using UnityEngine;
using CarPhy;


[System.Serializable]
public class TOTrigger : TagObject
{
    public TOTrigger ()
    {
    }
    
    protected override void InternalInitialize ()
    {
        foreach (GameObject obj in mObjects)
        {
            obj.layer = LayerMask.NameToLayer ("PhsTrigger");
            
            TagObjectBehaviour behaviour = obj.GetComponent<TagObjectBehaviour> ();
            if (behaviour == null) { behaviour = obj.AddComponent<TagObjectBehaviour> (); }
            behaviour.Initialize (this as TagObject);
        }
    }
}
