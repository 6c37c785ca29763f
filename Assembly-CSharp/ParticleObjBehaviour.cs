/*
 * Turns the GameObject's legacy ParticleEmitter on when its renderer becomes visible to a camera
 * and off when it becomes invisible, which pauses emission while off screen.
 */
#pragma warning disable 108
#pragma warning disable 109

using System;
using UnityEngine;

[Serializable]
public class ParticleObjBehaviour : MonoBehaviour {
	public ParticleObjBehaviour()
	{
	}

	public new void OnBecameVisible()
	{
		if (base.gameObject && base.gameObject.particleEmitter)
		{
			base.gameObject.particleEmitter.enabled = true;
		}
	}

	public new void OnBecameInvisible()
	{
		if (base.gameObject && base.gameObject.particleEmitter)
		{
			base.gameObject.particleEmitter.enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
