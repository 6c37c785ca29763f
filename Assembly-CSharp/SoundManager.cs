using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Makes Sounds and fills the clip tables (SndBgMusic, SndGameSound, SndCharacterSound,
/// SndUiSound): each table field is the clip Resources/Sound/&lt;table&gt;/&lt;field&gt;, and an
/// enum value picks the field of its name. One-shot game and GUI sounds play on a sound object of
/// the current scene, made when the scene begins; sounds start only while a scene is up.
/// </summary>
[Serializable]
public class SoundManager : Singleton<SoundManager>
{
	private readonly string SOUND_OBJECT_NAME = "SoundManagerObject";

	private readonly string CLIP_PATH = "Sound/";

	private static bool mEnable;

	private SndBgMusic mBgMusic;

	private SndGameSound mGameSound;

	private SndCharacterSound mCharacterSound;

	private SndUiSound mUiSound;

	private GameObject mSoundObject;

	private GUISoundBehaviour mSoundBehaviour;

	public SoundManager()
	{
		mBgMusic = new SndBgMusic();
		mGameSound = new SndGameSound();
		mCharacterSound = new SndCharacterSound();
		mUiSound = new SndUiSound();
		LoadClipTable(mBgMusic);
		LoadClipTable(mGameSound);
		LoadClipTable(mCharacterSound);
		LoadClipTable(mUiSound);
	}

	public static bool IsEnable()
	{
		return mEnable;
	}

	public static AudioClip GetBgMusic(ESndBgMusic type)
	{
		return GetClip(Instance().mBgMusic, type.ToString());
	}

	public static AudioClip GetGameSound(ESndGameSound type)
	{
		return GetClip(Instance().mGameSound, type.ToString());
	}

	public static AudioClip GetCharacterSound(ESndCharacterSound type)
	{
		return GetClip(Instance().mCharacterSound, type.ToString());
	}

	/// <summary>
	/// A sound on an object of its own that lasts across scenes, removed with the sound's Delete.
	/// </summary>
	virtual public Sound CreateSound()
	{
		GameObject obj = new GameObject(SOUND_OBJECT_NAME);
		UnityEngine.Object.DontDestroyOnLoad(obj);
		Sound sound = CreateSound(obj);
		sound.SetNeedDelObj(true);
		return sound;
	}

	virtual public Sound CreateSound(GameObject obj)
	{
		Sound sound = new Sound();
		sound.InitSound(obj);
		return sound;
	}

	virtual public void PlaySound(ESndGameSound type)
	{
		PlayOnce(GetGameSound(type));
	}

	virtual public void PlayGuiSound(ESndUiSound type)
	{
		PlayOnce(GetClip(mUiSound, type.ToString()));
	}

	/// <summary>
	/// A scene begins: its sound object is made and sounds may start.
	/// </summary>
	virtual public void OnChangeSceneListener()
	{
		mSoundObject = new GameObject(SOUND_OBJECT_NAME);
		mSoundBehaviour = mSoundObject.AddComponent<GUISoundBehaviour>();
		mEnable = true;
	}

	/// <summary>
	/// The scene is about to go: its one-shot sounds stop and no sound starts until the next one.
	/// </summary>
	virtual public void OnBeforeSceneDestroy()
	{
		mEnable = false;
		if (mSoundObject)
		{
			foreach (AudioSource source in mSoundObject.GetComponents<AudioSource>())
			{
				source.Stop();
			}
		}
		mSoundObject = null;
		mSoundBehaviour = null;
	}

	/// <summary>
	/// One sound per play, removed by the scene's GUISoundBehaviour once it has finished.
	/// </summary>
	private void PlayOnce(AudioClip clip)
	{
		Sound sound = CreateSound(mSoundObject);
		sound.AutoDelete();
		mSoundBehaviour.SetSound(sound);
		sound.Play(clip);
	}

	private void LoadClipTable(object table)
	{
		string folder = CLIP_PATH + table.GetType().Name + "/";
		foreach (FieldInfo field in table.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(AudioClip) && !field.IsInitOnly)
			{
				field.SetValue(table, Resources.Load(folder + field.Name, typeof(AudioClip)) as AudioClip);
			}
		}
	}

	/// <summary>
	/// The table's clip named after the enum value; None (and Max) give no clip.
	/// </summary>
	private static AudioClip GetClip(object table, string name)
	{
		FieldInfo field = table.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
		return field == null ? null : field.GetValue(table) as AudioClip;
	}
}
