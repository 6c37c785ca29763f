/*
 * On Awake, starts a GCStandaloneMain game control only if none is current or pending; otherwise
 * it destroys its own GameObject, leaving the running control untouched.
 */
using System;
using UnityEngine;
using CarPhy;


[System.Serializable]
public class StandaloneMainLoader : MonoBehaviour
{	
    public StandaloneMainLoader ()
    {
        }
        
    public virtual void Awake ()
    {
        if (Singleton<GameCtrlManager>.Instance().GetCurGameCtrl() == null && Singleton<GameCtrlManager>.Instance().GetNextGameCtrl() == null )
            Singleton<GameCtrlManager>.Instance().BeginNewGameCtrl(new GCStandaloneMain());
        else
            GameObject.Destroy(gameObject);
    }
        
    public virtual void Main()
    {	
    }
}
