/*
 * Loader that, on Load, starts a GCStandaloneMain game control through the GameCtrlManager
 * singleton, logging an error if no manager instance exists.
 */
using System;
using UnityEngine;
using CarPhy;


[System.Serializable]
public class StandaloneLoader : LoaderBase
{
    public StandaloneLoader ()
    {
    }
    
    public override void Load ()
    {
        if ( Singleton<GameCtrlManager>.Instance () == null )
            UnityEngine.Debug.LogError ("Can not load GameCtrlManager");
        else
            Singleton<GameCtrlManager>.Instance ().BeginNewGameCtrl (new GCStandaloneMain ());
    }
        
    public override void Main ()
    {	
    }
}
