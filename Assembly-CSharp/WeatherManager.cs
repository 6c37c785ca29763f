using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weathers running in the scene: each frame their objects are kept over the main camera, so
/// the rain falls wherever the view goes. Leaving the scene stops them all.
/// </summary>
[Serializable]
public class WeatherManager : Singleton<WeatherManager>
{
	public static readonly Vector3 CAMERA_OFFSET = new Vector3(0, 8.0f, 0);

	private List<Weather> mWeathers = new List<Weather>();

	virtual public void AddWeather(Weather weather)
	{
		if (!mWeathers.Contains(weather))
			mWeathers.Add(weather);
	}

	virtual public void RemoveWeather(Weather weather)
	{
		mWeathers.Remove(weather);
	}

	/// <summary>
	/// A new scene starts with no weather; its director starts what it has.
	/// </summary>
	virtual public void EnterScene()
	{
		mWeathers.Clear();
	}

	virtual public void ExitScene()
	{
		foreach (Weather weather in new List<Weather>(mWeathers))
			weather.Stop();
		mWeathers.Clear();
	}

	virtual public void Update(float deltaTime)
	{
		Camera camera = Camera.main;
		if (!camera)
			return;
		foreach (Weather weather in mWeathers)
		{
			GameObject go = weather.GetObject();
			if (go)
				go.transform.position = camera.transform.position + CAMERA_OFFSET;
		}
	}
}
