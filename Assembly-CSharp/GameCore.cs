/*
 * Wraps persistent player options in static helpers. PlayerPrefManager reads and writes Unity
 * PlayerPrefs directly, storing booleans as 0 or 1 ints and volumes as floats under fixed keys.
 * PlayerSetting instead keeps sound, music and vibration flags in static fields that ReadConfig
 * loads once from PlayerSettingsManager and each setter writes back. PopupTips holds a template id
 * and an instance id.
 */
using UnityEngine;

[System.Serializable]
public class PlayerPrefManager
{
    
    
    /// <summary>
    /// These strings are the PlayerPrefs key names; renaming one leaves values saved under the old
    /// name unread, so its getter falls back to its default.
    /// </summary>
    public static string USER_ID = "Name";
    
    public static string AUTO_SAVE = "Save";
    
    public static string FULL_SCREEN = "Full";
    
    public static string SOUND_ON = "Sound";
    
    public static string SOUND_MAX = "Sound_Max";
    
    public static string MUSIC_ON = "Music";
    
    public static string MUSIC_MAX = "Music_Max";
    
    public static string RESOLUTION_TYPE = "Resolution_Type";
    
    /// <summary>
    /// PlayerPrefs.GetString without a default yields an empty string when no name has been saved.
    /// </summary>
    public static string GetUsername()
    {
        return PlayerPrefs.GetString(USER_ID);
    }
    
    public static void  SaveUserName(string str)
    {
        PlayerPrefs.SetString(USER_ID, str);
    }
    
    /// <summary>
    /// Booleans are stored as ints: any nonzero value reads as true, and the setters write 0 or 1.
    /// Auto-save and full screen default to off when the key is missing.
    /// </summary>
    public static bool GetAuto_Save()
    {
        return ((PlayerPrefs.GetInt(AUTO_SAVE, 0)== 0)? false : true);
    }
    
    public static void  SetAuto_Save(bool b)
    {
        PlayerPrefs.SetInt(AUTO_SAVE, ((!b)? 0 : 1));
    }
    
    public static bool GetFuulScreen()
    {
        return ((PlayerPrefs.GetInt(FULL_SCREEN, 0)== 0)? false : true);
    }
    
    public static void  SetFullScreen(bool b)
    {
        PlayerPrefs.SetInt(FULL_SCREEN, ((!b)? 0 : 1));
    }
    
    /// <summary>
    /// Sound and music default to on (1) when never set, unlike auto-save and full screen.
    /// </summary>
    public static bool GetSoundOn()
    {
        return ((PlayerPrefs.GetInt(SOUND_ON, 1)== 0)? false : true);
    }
    
    public static void  SetSoundOn(bool b)
    {
        PlayerPrefs.SetInt(SOUND_ON, ((!b)? 0 : 1));
    }
    
    /// <summary>
    /// The volume maximum defaults to 1f when unset; the setter stores any float without a range
    /// check.
    /// </summary>
    public static float GetSoundMax()
    {
        return (PlayerPrefs.GetFloat(SOUND_MAX, 1f));
    }
    
    public static void  SetSoundMax(float f)
    {
        PlayerPrefs.SetFloat(SOUND_MAX, f);
    }
    
    public static bool GetMusicOn()
    {
        return ((PlayerPrefs.GetInt(MUSIC_ON, 1)== 0)? false : true);
    }
    
    public static void  SetMusicOn(bool b)
    {
        PlayerPrefs.SetInt(MUSIC_ON, ((!b)? 0 : 1));
    }
    
    public static float GetMusicMax()
    {
        return (PlayerPrefs.GetFloat(MUSIC_MAX, 1f));
    }
    
    public static void  SetMusicMax(float f)
    {
        PlayerPrefs.SetFloat(MUSIC_MAX, f);
    }
    
    public static int GetResolution()
    {
        return (PlayerPrefs.GetInt(RESOLUTION_TYPE, 0));
    }
    
    public static void  SetResolution(int val)
    {
        PlayerPrefs.SetInt(RESOLUTION_TYPE, val);
    }
    
    public static void  DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
    
    /// <summary>
    /// DeleteAll removes every PlayerPrefs key, not only the ones listed here, so all getters
    /// return their defaults afterwards.
    /// </summary>
    public static void  ClearUp()
    {
        PlayerPrefs.DeleteAll();
    }
    
    public virtual void Main() {}
}

[System.Serializable]
public class PlayerSetting
{
    public static bool mSoundOn;
    
    public static bool mVibrate;
    
    public static bool mMusicOn;
    
    /// <summary>
    /// Call this before relying on the getters, because until then the three static flags hold C#'s
    /// default false. Each flag defaults to true when absent. G.SoundMax and G.MusicMax get 1 or 0
    /// from them, and the vibrate state is pushed to the vibrate manager.
    /// </summary>
    public static void  ReadConfig()
    {
        mSoundOn = PlayerSettingsManager.Instance().GetBoolean("Sound", true);
        mVibrate = PlayerSettingsManager.Instance().GetBoolean("Vibrate", true);
        mMusicOn = PlayerSettingsManager.Instance().GetBoolean("Music", true);
        G.SoundMax = ((!mSoundOn)? 0 : 1);
        G.MusicMax = ((!mMusicOn)? 0 : 1);
        CarPhy.VibrateManager.Instance().SetVibrateOnOff(mVibrate);
    }
    
    public static bool GetVibrate()
    {
        return (mVibrate);
    }
    
    /// <summary>
    /// Caches the flag, applies it to the vibrate manager at once, and persists it; the sound and
    /// music setters only cache and persist.
    /// </summary>
    public static void  SetVibrate(bool b)
    {
        mVibrate = b;
        CarPhy.VibrateManager.Instance().SetVibrateOnOff(mVibrate);
        PlayerSettingsManager.Instance().SetBoolean("Vibrate", b);
    }
    
    public static bool GetSoundOn()
    {
        return (mSoundOn);
    }
    
    public static void  SetSoundOn(bool b)
    {
        mSoundOn = b;
        PlayerSettingsManager.Instance().SetBoolean("Sound", b);
    }
    
    public static bool GetMusicOn()
    {
        return (mMusicOn);
    }
    
    public static void  SetMusicOn(bool b)
    {
        mMusicOn = b;
        PlayerSettingsManager.Instance().SetBoolean("Music", b);
    }
    
    public virtual void Main() {}
}

[System.Serializable]
public class PlayerUsePropNotify : MonoBehaviour
{
    public virtual void Main() {}
}

[System.Serializable]
public class PopupTips
{
    private int mEffectTempId;
    private int mEffectInstId;
    
    /// <summary>
    /// The instance id stays 0 until SetInstId is called.
    /// </summary>
    public PopupTips(int id)
    {
        mEffectTempId = id;
    }
    
    public virtual void SetTempId(int id)
    {
        this.mEffectTempId = id;
    }
	
    public virtual int GetTempId()
    {
        return (this.mEffectTempId);
    }
	
    public virtual void SetInstId(int id)
    {
        this.mEffectInstId = id;
    }
	
    public virtual int GetInstId()
    {
        return (this.mEffectInstId);
    }
}
