/*
 * Sits on a per-scene object; its destruction at scene unload triggers HotBloodRacing's
 * after-scene-destroy cleanup, if loaded.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class HotBloodRacingDummyListen : MonoBehaviour {
	public new void OnDestroy()
	{
        if (HotBloodRacing.IsLoadInstance())
        {
            HotBloodRacing.Instance().DummyListenDestroyCallback();
        }
    }

	public new void Main()
	{
	}
}
