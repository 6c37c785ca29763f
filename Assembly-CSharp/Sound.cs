/*
 * Wraps one AudioSource added to a given GameObject. InitSound must run first, because the
 * Play(AudioClip) and PlayLoop(AudioClip) overloads use mSource without a check. The enum
 * overloads fetch clips from SoundManager, and every start of playback is skipped while
 * SoundManager.IsEnable() is false. ClearSound and Delete remove either just the AudioSource or
 * the whole GameObject, depending on SetNeedDelObj.
 */
#pragma warning disable 108
#pragma warning disable 109

using System;
using UnityEngine;

[Serializable]
public class Sound : object {
	private readonly string SOUND_OBJ_NAME;

	/// <summary>
	/// When true, teardown destroys the whole GameObject instead of only the AudioSource.
	/// </summary>
	private bool mNeedDelObject;

	private GameObject mSoundObj;

	private AudioSource mSource;

	private bool mIsAutoDelete;

	private bool mPauseByGame;

	public Sound()
	{
		SOUND_OBJ_NAME = "GameSoundObject";
		this.mPauseByGame = true;
	}

	public virtual bool IsAutoDelete()
	{
		return this.mIsAutoDelete;
	}

	/// <summary>
	/// Starts at G.SoundMax volume, with doppler and spread off and linear rolloff. Priority 256 is
	/// the lowest in Unity's 0–256 range.
	/// </summary>
	public virtual void InitSound(GameObject gameObj)
	{
		this.mSoundObj = gameObj;
		this.mSource = this.mSoundObj.AddComponent<AudioSource>();
		this.mSource.volume = 1f * G.SoundMax;
		this.mSource.mute = false;
		this.mSource.playOnAwake = false;
		this.mSource.bypassEffects = false;
		this.mSource.velocityUpdateMode = AudioVelocityUpdateMode.Dynamic;
		this.mSource.dopplerLevel = 0f;
		this.mSource.spread = 0f;
		this.mSource.rolloffMode = AudioRolloffMode.Linear;
		this.mSource.priority = 256;
	}

	public virtual void SetNeedDelObj(bool del)
	{
		this.mNeedDelObject = del;
	}

	public virtual void AutoDelete()
	{
		this.mIsAutoDelete = true;
	}

	/// <summary>
	/// Delayed teardown, called by GUISoundBehaviour once an auto-delete sound stops. It destroys
	/// after 0.5 s, and the whole object is destroyed only if a clip was assigned.
	/// </summary>
	public virtual void ClearSound()
	{
		if (!this.mNeedDelObject)
		{
			if (this.mSource)
			{
				UnityEngine.Object.Destroy(this.mSource, 0.5f);
			}
		}
		else if (this.mSoundObj && this.mSource && this.mSource.clip)
		{
			UnityEngine.Object.Destroy(this.mSoundObj, 0.5f);
		}
	}

	/// <summary>
	/// Immediate teardown. mSoundObj is dropped even when only the AudioSource was destroyed.
	/// </summary>
	public virtual void Delete()
	{
		if (this.mSource)
		{
			UnityEngine.Object.Destroy(this.mSource);
			this.mSource = null;
		}
		if (this.mNeedDelObject && this.mSoundObj)
		{
			UnityEngine.Object.Destroy(this.mSoundObj);
		}
		this.mSoundObj = null;
	}

	public virtual void SetPauseByGame(bool pause)
	{
		this.mPauseByGame = pause;
	}

	public virtual bool IsPlaying()
	{
		return this.mSource && this.mSource.isPlaying;
	}

	public virtual void Play(ESndCharacterSound type)
	{
		this.Play(SoundManager.GetCharacterSound(type));
	}

	public virtual void Play(ESndGameSound type)
	{
		this.Play(SoundManager.GetGameSound(type));
	}

	public virtual void Play(ESndBgMusic type)
	{
		this.Play(SoundManager.GetBgMusic(type));
	}

	/// <summary>
	/// The clip is assigned even when sound is disabled, so a later Play() can start it.
	/// </summary>
	public virtual void Play(AudioClip clip)
	{
		this.mSource.clip = clip;
		this.mSource.loop = false;
		if (SoundManager.IsEnable())
		{
			this.mSource.Play();
		}
	}

	public virtual void PlayLoop(ESndGameSound type)
	{
		this.PlayLoop(SoundManager.GetGameSound(type));
	}

	public virtual void PlayLoop(ESndBgMusic type)
	{
		this.PlayLoop(SoundManager.GetBgMusic(type));
	}

	public virtual void PlayLoop(AudioClip clip)
	{
		this.mSource.clip = clip;
		this.mSource.loop = true;
		if (SoundManager.IsEnable())
		{
			this.mSource.Play();
		}
	}

	public virtual void Pause()
	{
		if (this.mSource)
		{
			this.mSource.Pause();
		}
	}

	public virtual void Play()
	{
		if (this.mSource && SoundManager.IsEnable())
		{
			this.mSource.Play();
		}
	}

	/// <summary>
	/// Does nothing while the source is already playing, so an active track is not restarted.
	/// </summary>
	public virtual void ContinuePlay()
	{
		if (this.mSource && !this.mSource.isPlaying && SoundManager.IsEnable())
		{
			this.mSource.Play();
		}
	}

	public virtual void Stop()
	{
		if (this.mSource)
		{
			this.mSource.Stop();
		}
	}

	/// <summary>
	/// Sets the value as given; BgMusicPlayerManager applies its own 0.8 factor before calling
	/// this.
	/// </summary>
	public virtual void SetVolume(float val)
	{
		if (this.mSource)
		{
			this.mSource.volume = val;
		}
	}

	public virtual void SetPitch(float val)
	{
		if (this.mSource)
		{
			this.mSource.pitch = val;
		}
	}

	public virtual void SetMinDistance(float minDistance)
	{
		if (this.mSource)
		{
			this.mSource.minDistance = minDistance;
		}
	}

	public virtual void SetMaxDistance(float maxDistance)
	{
		if (this.mSource)
		{
			this.mSource.maxDistance = maxDistance;
		}
	}

	public virtual void Main()
	{
	}
}
