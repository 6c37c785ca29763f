/*
 * CarEffect variant whose SetShow override repeats the base behaviour unchanged.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GetItemEffect : CarEffect
{
	public override void SetShow(bool show)
	{
		if ( mNativeObj )
			mNativeObj.SetActiveRecursively(show);
	}
}
