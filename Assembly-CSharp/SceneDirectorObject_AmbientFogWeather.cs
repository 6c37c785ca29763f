/*
 * Scene director entries that drive Unity's global render settings and weather effects. Ambient
 * light and fog each have a fixed variant, applied once at scene init, and a timed variant that
 * blends a start color into an end color every LateUpdate. Weather entries create a WFRain for
 * type 1001 and forward updates and control calls to it. Each entry is filled by SetParam from a
 * PDTable; then OnScenceInit applies or creates its effect, LateUpdate advances it, and Terminate
 * releases any weather.
 */
using UnityEngine;

[System.Serializable]
public class SceneDirectorObject_Ambient_Static : SceneDirectorObject
{
    public Color mAmbient = new Color();

    public SceneDirectorObject_Ambient_Static()
    {

    }
    public SceneDirectorObject_Ambient_Static(SceneDirectorObject_Ambient_Static other)
        : base(other)
    {
        // The three-argument Color constructor sets alpha to 1, so the source alpha is not carried
        // over.
        mAmbient = new Color(other.mAmbient.r, other.mAmbient.g, other.mAmbient.b);
    }

    public override void SetParam(PDTable param)
    {
        // A null table leaves every field at its current value.
        if (null == param)
        {
            return;
        }
        // The stored object must be a boxed Color, or the unboxing cast throws.
        mAmbient = (Color)param.GetObject("AmbientColor");
    }
    public override void OnScenceInit()
    {
        // Applied once; nothing in this class writes the ambient light again.
        RenderSettings.ambientLight = mAmbient;
    }
}
[System.Serializable]
public class SceneDirectorObject_Ambient_Activity : SceneDirectorObject
{
    public Color mAmbient = new Color();

    public Color mEndAmbient = new Color();
    public float mStartTime = 0;
    public float mAllTimes = 0;

    /// <summary>
    /// Seconds accumulated from LateUpdate deltas. The copy constructor does not copy it, so a copy
    /// starts its blend from zero.
    /// </summary>
    float mTimePass = 0;
    private Color mProcessColor = new Color();

    public SceneDirectorObject_Ambient_Activity()
    {

    }
    public SceneDirectorObject_Ambient_Activity(SceneDirectorObject_Ambient_Activity other)
        : base(other)
    {
        mAmbient = new Color(other.mAmbient.r, other.mAmbient.g, other.mAmbient.b);
        mEndAmbient = new Color(other.mEndAmbient.r, other.mEndAmbient.g, other.mEndAmbient.b);
        mStartTime = other.mStartTime;
        mAllTimes = other.mAllTimes;
    }
    public override void SetParam(PDTable param)
    {
        if (null == param)
        {
            return;
        }
        mAmbient = (Color)param.GetObject("AmbientColor");
        mEndAmbient = (Color)param.GetObject("EndAmbientColor");
        mStartTime = ConvertHelper.StringToFloat(param.GetString("StartTime"), 0);
        mAllTimes = ConvertHelper.StringToFloat(param.GetString("AllTimes"), 0);
    }
    public override void OnScenceInit()
    {
        // Starts from the start color so the scene shows it before the first LateUpdate.
        mProcessColor = mAmbient;
        UpdateAmbient();
    }
    public override void LateUpdate(float deltaTime)
    {
        mTimePass += deltaTime;

        // The blend factor is the time elapsed past mStartTime as a fraction of mAllTimes.
        // Color.Lerp clamps it to 0..1, so the start color holds before mStartTime and the end
        // color holds after mStartTime + mAllTimes. Example: start 2, all 4, elapsed 4 gives
        // (4-2)/4 = 0.5, halfway between the colors.
        float lerp = (mTimePass - mStartTime) / mAllTimes;
        mProcessColor = Color.Lerp(mAmbient, mEndAmbient, lerp);
        UpdateAmbient();
    }
    void UpdateAmbient()
    {
        RenderSettings.ambientLight = mProcessColor;
    }
}
[System.Serializable]
public class SceneDirectorObject_Fog_Static : SceneDirectorObject
{
    public Color mFogColor = new Color();
    public FogMode mFogMode;
    public float mFogDensity = 0;
    public float mFogStartDistance = 0;
    public float mFogEndDistance = 0;

    public SceneDirectorObject_Fog_Static()
    {
    }
    public SceneDirectorObject_Fog_Static(SceneDirectorObject_Fog_Static other)
        : base(other)
    {
        mFogColor = new Color(other.mFogColor.r, other.mFogColor.g, other.mFogColor.b);
        mFogMode = other.mFogMode;
        mFogDensity = other.mFogDensity;
        mFogStartDistance = other.mFogStartDistance;
        mFogEndDistance = other.mFogEndDistance;
    }
    public override void SetParam(PDTable param)
    {
        if (null == param)
        {
            return;
        }
        mFogColor = (Color)param.GetObject("FogColor");
        // The integer is cast straight to Unity's FogMode, so the table holds the enum's numeric
        // value (1 linear, 2 exponential, 3 exponential squared).
        mFogMode = (FogMode)ConvertHelper.StringToInt(param.GetString("FogMode"), 0);
        mFogDensity = ConvertHelper.StringToFloat(param.GetString("FogDensity"), 0);
        mFogStartDistance = ConvertHelper.StringToFloat(param.GetString("FogStartDistance"), 0);
        mFogEndDistance = ConvertHelper.StringToFloat(param.GetString("FogEndDistance"), 0);
    }
    public override void OnScenceInit()
    {
        // Fog is switched on and every fog setting is written once at scene init; density and the
        // distances only matter for the mode that uses them.
        RenderSettings.fog = true;
        RenderSettings.fogMode = mFogMode;
        RenderSettings.fogDensity = mFogDensity;
        RenderSettings.fogStartDistance = mFogStartDistance;
        RenderSettings.fogEndDistance = mFogEndDistance;
        RenderSettings.fogColor = mFogColor;
    }
}
[System.Serializable]
public class SceneDirectorObject_Fog_Activity : SceneDirectorObject
{
    public Color mFogColor = new Color();
    public FogMode mFogMode;
    public float mFogDensity = 0;
    public float mFogStartDistance = 0;
    public float mFogEndDistance = 0;
    public float mStartTime = 0;
    public float mAllTimes = 0;

    public Color mEndFogColor = new Color();
    float mTimePass = 0;
    Color mProcessColor = new Color();
    public SceneDirectorObject_Fog_Activity()
    {

    }
    public SceneDirectorObject_Fog_Activity(SceneDirectorObject_Fog_Activity other)
        : base(other)
    {
        mFogColor = new Color(other.mFogColor.r, other.mFogColor.g, other.mFogColor.b);
        mEndFogColor = new Color(other.mEndFogColor.r, other.mEndFogColor.g, other.mEndFogColor.b);
        mFogMode = other.mFogMode;
        mFogDensity = other.mFogDensity;
        mFogStartDistance = other.mFogStartDistance;
        mFogEndDistance = other.mFogEndDistance;
        mStartTime = other.mStartTime;
        mAllTimes = other.mAllTimes;
    }
    public override void SetParam(PDTable param)
    {
        if (null == param)
        {
            return;
        }
        mFogColor = (Color)param.GetObject("FogColor");
        mEndFogColor = (Color)param.GetObject("EndFogColor");
        mFogMode = (FogMode)ConvertHelper.StringToInt(param.GetString("FogMode"), 0);
        mFogDensity = ConvertHelper.StringToFloat(param.GetString("FogDensity"), 0);
        mFogStartDistance = ConvertHelper.StringToFloat(param.GetString("FogStartDistance"), 0);
        mFogEndDistance = ConvertHelper.StringToFloat(param.GetString("FogEndDistance"), 0);
        mStartTime = ConvertHelper.StringToFloat(param.GetString("StartTime"), 0);
        mAllTimes = ConvertHelper.StringToFloat(param.GetString("AllTimes"), 0);
    }
    public override void OnScenceInit()
    {
        // Only the fog color animates; mode, density and distances stay fixed at the values set
        // here.
        RenderSettings.fog = true;
        RenderSettings.fogMode = mFogMode;
        RenderSettings.fogDensity = mFogDensity;
        RenderSettings.fogStartDistance = mFogStartDistance;
        RenderSettings.fogEndDistance = mFogEndDistance;
        mProcessColor = mFogColor;
        UpdateFog();
    }
    public override void LateUpdate(float deltaTime)
    {
        mTimePass += deltaTime;

        // Same timing as the ambient blend: the factor is (mTimePass - mStartTime) / mAllTimes,
        // clamped by Color.Lerp. For example, start 0, all 10, elapsed 2.5 gives 0.25 of the way
        // to mEndFogColor.
        float lerp = (mTimePass - mStartTime) / mAllTimes;
        mProcessColor = Color.Lerp(mFogColor, mEndFogColor, lerp);
        UpdateFog();
    }
    void UpdateFog()
    {
        RenderSettings.fogColor = mProcessColor;
    }
}
[System.Serializable]
public class SceneDirectorObject_Weather_Static : SceneDirectorObject
{
    public int mWeatherType = 0;

    /// <summary>
    /// Created only by OnScenceInit. It stays null for any type but 1001, and then every other
    /// method here does nothing.
    /// </summary>
    Weather mWeather = null;
    public SceneDirectorObject_Weather_Static()
    {

    }
    public SceneDirectorObject_Weather_Static(SceneDirectorObject_Weather_Static other)
        : base(other)
    {
        mWeatherType = other.mWeatherType;
    }
    public override void SetParam(PDTable param)
    {
        if (null == param)
        {
            return;
        }
        mWeatherType = ConvertHelper.StringToInt(param.GetString("WeatherType"), 0);
    }
    public override void OnScenceInit()
    {
        // Only 1001 maps to a weather, a WFRain. Creating it does not start it; that needs a Start
        // call with a non-SecenEffect control type.
        switch (mWeatherType)
        {
            case 1001:
                mWeather = new WFRain();
                break;
        }
    }
    public override void LateUpdate(float deltaTime)
    {
        if (null != mWeather)
        {
            mWeather.Update(deltaTime);
        }
    }
    /// <summary>
    /// Stops the weather and drops it; later calls do nothing until OnScenceInit creates a new one.
    /// </summary>
    public override void Terminate()
    {
        if (null != mWeather)
        {
            mWeather.Stop();
        }
        mWeather = null;
    }
    public override void Start(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        // Scene-effect control calls are ignored; only other control types reach the weather.
        if (ESCENE_EFFECT_CONTROL_TYPE.SecenEffect == type)
        {
            return;
        }
        if (null != mWeather)
        {
            mWeather.Start();
        }
    }
    public override void Stop(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SecenEffect == type)
        {
            return;
        }
        if (null != mWeather)
        {
            mWeather.Stop();
        }
    }
    public override void Suspend(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SecenEffect == type)
        {
            return;
        }
        if (null != mWeather)
        {
            mWeather.Suspend();
        }
    }
    public override void Resume(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SecenEffect == type)
        {
            return;
        }
        if (null != mWeather)
        {
            mWeather.Resume();
        }
    }
}
[System.Serializable]
public class SceneDirectorObject_Weather_Activity : SceneDirectorObject
{
    public int mWeatherType = 0;
    public float mStartTime = 0;
    public float mAllTimes = 0;

    float mTimePass = 0;
    Weather mWeather = null;
    /// <summary>
    /// Set once the timer passes mStartTime and the weather is started. Neither OnScenceInit nor
    /// Terminate resets it or mTimePass.
    /// </summary>
    bool mStart = false;
    public SceneDirectorObject_Weather_Activity()
    {

    }
    public SceneDirectorObject_Weather_Activity(SceneDirectorObject_Weather_Activity other)
        : base(other)
    {
        mWeatherType = other.mWeatherType;
        mStartTime = other.mStartTime;
        mAllTimes = other.mAllTimes;
    }
    public override void SetParam(PDTable param)
    {
        if (null == param)
        {
            return;
        }
        mWeatherType = ConvertHelper.StringToInt(param.GetString("WeatherType"), 0);
        mStartTime = ConvertHelper.StringToFloat(param.GetString("StartTime"), 0);
        mAllTimes = ConvertHelper.StringToFloat(param.GetString("AllTimes"), 0);
    }
    public override void OnScenceInit()
    {
        switch (mWeatherType)
        {
            case 1001:
                mWeather = new WFRain();
                break;
        }
    }
    public override void LateUpdate(float deltaTime)
    {
        mTimePass += deltaTime;
        if (null != mWeather)
        {
            // The first phase waits for elapsed time to reach mStartTime, then starts the weather
            // once. Example: start 3, all 5 starts on the first frame with mTimePass >= 3.
            if (!mStart)
            {
                if (mTimePass >= mStartTime)
                {
                    mWeather.Start();
                    mStart = true;
                }
            }
            else
            {
                // A negative mAllTimes keeps the weather running. Otherwise Stop is called on
                // every frame once more than mAllTimes seconds have passed since mStartTime, e.g.
                // after 8 seconds for start 3, all 5.
                if (mAllTimes < 0)
                {
                    //持续
                }
                else if (mTimePass - mStartTime > mAllTimes)
                {
                    //结束
                    mWeather.Stop();
                }
            }
            // The weather is updated each frame whether or not it has been started or stopped.
            mWeather.Update(deltaTime);
        }
    }
    public override void Terminate()
    {
        if (null != mWeather)
        {
            mWeather.Stop();
        }
        mWeather = null;
    }
    public override void Start(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SecenEffect == type)
        {
            return;
        }
        // Restarting from outside is only honoured after the timer has started the weather, so an
        // early Start cannot bring it in ahead of mStartTime.
        if (null != mWeather && mStart)
        {
            mWeather.Start();
        }
    }
    public override void Stop(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SecenEffect == type)
        {
            return;
        }
        // Unlike Start, stop, suspend and resume do not check mStart.
        if (null != mWeather)
        {
            mWeather.Stop();
        }
    }
    public override void Suspend(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SecenEffect == type)
        {
            return;
        }
        if (null != mWeather)
        {
            mWeather.Suspend();
        }
    }
    public override void Resume(ESCENE_EFFECT_CONTROL_TYPE type)
    {
        if (ESCENE_EFFECT_CONTROL_TYPE.SecenEffect == type)
        {
            return;
        }
        if (null != mWeather)
        {
            mWeather.Resume();
        }
    }
}
