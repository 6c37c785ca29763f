using System;
using UnityEngine;

/// <summary>
/// A weather the scene director runs. Start makes its object (a blank placeholder, chosen by the
/// kind) and hands it to WeatherManager, which keeps it around the camera; Update brings it in to
/// full strength over FADE_TIME seconds; Suspend hides it (in a tunnel) and Resume shows it again;
/// Stop removes it, and a later Start comes in from nothing.
/// </summary>
[Serializable]
public class Weather
{
	public const float FADE_TIME = 2.0f;

	protected GameObject mObject;
	protected bool mPlaying;
	protected bool mSuspend;
	protected float mStrength;

	virtual public void Start()
	{
		if (mPlaying)
			return;
		mPlaying = true;
		mSuspend = false;
		mStrength = 0;
		mObject = CreateObject();
		Singleton<WeatherManager>.Instance().AddWeather(this);
	}

	virtual public void Stop()
	{
		if (!mPlaying)
			return;
		mPlaying = false;
		Singleton<WeatherManager>.Instance().RemoveWeather(this);
		if (mObject)
			UnityEngine.Object.Destroy(mObject);
		mObject = null;
	}

	virtual public void Suspend()
	{
		mSuspend = true;
		if (mObject)
			mObject.SetActive(false);
	}

	virtual public void Resume()
	{
		mSuspend = false;
		if (mObject)
			mObject.SetActive(true);
	}

	virtual public void Update(float deltaTime)
	{
		if (!mPlaying || mSuspend)
			return;
		mStrength = Math.Min(1, mStrength + deltaTime / FADE_TIME);
		ApplyStrength();
	}

	virtual public GameObject GetObject()
	{
		return mObject;
	}

	protected virtual GameObject CreateObject()
	{
		return null;
	}

	protected virtual void ApplyStrength()
	{
	}
}
