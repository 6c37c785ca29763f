/*
 * Keeps one background-music Sound on a child object of the main camera. OnChangeScene tears down
 * the previous player and object, then rebuilds them and adds a MusicFadeBehaviour to the new
 * object. Play, Continue, Stop and SetVolume forward to that Sound.
 */
#pragma warning disable 108
#pragma warning disable 109

using System;
using UnityEngine;

[Serializable]
public class BgMusicPlayerManager : Singleton<BgMusicPlayerManager> {
	public const float MUSIC_VOLUME = 0.8f;

	private readonly string PLAYER_OBJECT_NAME;

	private GameObject mMusicObject;

	private Sound mMusicPlayer;

	public BgMusicPlayerManager()
	{
		this.PLAYER_OBJECT_NAME = "BackgroundMusicPlayer";
	}

	/// <summary>
	/// Call this after each scene load and before Play, Stop or SetVolume, because those use
	/// mMusicPlayer without a null check.
	/// </summary>
	public virtual void OnChangeScene()
	{
		if (this.mMusicPlayer != null)
		{
			this.mMusicPlayer.Delete();
			this.mMusicPlayer = null;
		}
		if (this.mMusicObject)
		{
			UnityEngine.Object.Destroy(this.mMusicObject);
			this.mMusicObject = null;
		}
		Camera main = Camera.main;
		if (main && main.GetComponent<AudioListener>())
		{
			this.mMusicObject = new GameObject(this.PLAYER_OBJECT_NAME);
			this.mMusicObject.transform.parent = Camera.main.transform;
			this.mMusicObject.transform.localPosition = Vector3.zero;
			this.mMusicObject.transform.localRotation = Quaternion.identity;
			this.mMusicObject.transform.localScale = Vector3.one;
			this.mMusicObject.AddComponent<MusicFadeBehaviour>();
		}
		else
		{
			Debug.LogError("Can't create music from Main Camera!!!!");
		}
		// If the main camera is missing or has no AudioListener, no object exists here and
		// mMusicPlayer stays null.
		if (this.mMusicPlayer == null && this.mMusicObject)
		{
			this.mMusicPlayer = Singleton<SoundManager>.Instance().CreateSound(this.mMusicObject);
			this.SetVolume(G.MusicMax);
		}
	}

	public virtual void Play(ESndBgMusic type)
	{
		this.mMusicPlayer.PlayLoop(type);
	}

	public virtual void Continue()
	{
		if (this.mMusicPlayer != null && !this.mMusicPlayer.IsPlaying())
		{
			this.mMusicPlayer.ContinuePlay();
		}
	}

	public virtual void Stop()
	{
		this.mMusicPlayer.Stop();
	}

	/// <summary>
	/// The volume is scaled by MUSIC_VOLUME, so an input of 1 gives 0.8 and 0.5 gives 0.4.
	/// </summary>
	public virtual void SetVolume(float volume)
	{
		this.mMusicPlayer.SetVolume(0.8f * volume);
	}

	public virtual void Main()
	{
	}
}
