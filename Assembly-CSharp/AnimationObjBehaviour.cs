/*
 * Disables the GameObject's legacy Animation component at Start, then switches it on and off as
 * the renderer becomes visible or invisible to cameras. Animation therefore runs only while the
 * object is on screen.
 */
#pragma warning disable 108
#pragma warning disable 109

using System;
using UnityEngine;

[Serializable]
public class AnimationObjBehaviour : MonoBehaviour {
	public AnimationObjBehaviour()
	{
	}

	public new void Start()
	{
		if (base.gameObject.animation)
		{
			base.gameObject.animation.enabled = false;
		}
	}

	public new void OnBecameVisible()
	{
		if (base.gameObject && base.gameObject.animation)
		{
			base.gameObject.animation.enabled = true;
		}
	}

	public new void OnBecameInvisible()
	{
		if (base.gameObject && base.gameObject.animation)
		{
			base.gameObject.animation.enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
