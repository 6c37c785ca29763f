/*
 * Fades the attached AudioSource in from silence to 0.8 × G.MusicMax over 3.5 seconds, then
 * disables itself so Update stops.
 */
#pragma warning disable 108
#pragma warning disable 109

using System;
using UnityEngine;

[Serializable]
public class MusicFadeBehaviour : MonoBehaviour {
	private float mFadeTime;

	private float mTimePass;

	public MusicFadeBehaviour()
	{
		mFadeTime = 3.5f;
	}

	public new void Update()
	{
		this.mTimePass += Time.deltaTime;
		if (this.mTimePass > this.mFadeTime)
		{
			this.enabled = false;
		}
		if (this.audio)
		{
			// Lerp clamps t at 1, so the final frame sets full target volume.
			this.audio.volume = Mathf.Lerp(0f, 0.8f * G.MusicMax, this.mTimePass / this.mFadeTime);
		}
	}

	public virtual void Main()
	{
	}
}
