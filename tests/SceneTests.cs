using System;
using System.Reflection;
using CarPhy;
using UnityEngine;
using Xunit;

// Scene environment: the scene director's fog, ambient light, sky and weather from its tables.
public class SceneTests : IDisposable
{
	// Drives the director and the weather the way a race mode's LateUpdate and the main loop do.
	private class SceneDriver : MonoBehaviour
	{
		private void Update()
		{
			Singleton<WeatherManager>.Instance().Update(Time.deltaTime);
		}

		private void LateUpdate()
		{
			Singleton<SceneDirectorManager>.Instance().LateUpdate(Time.deltaTime);
		}
	}

	private readonly string mDataPath;

	public SceneTests()
	{
		mDataPath = TestGame.Begin();
	}

	public void Dispose()
	{
		TestGame.End(mDataPath);
	}

	private static void NewLevel(int directorId, EGAME_QUALITY quality)
	{
		ObjectLoader.Initialize();
		typeof(QualitySettingManager).GetField("mQuality", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(QualitySettingManager.Instance(), quality);
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.tag = "MainCamera";
		new GameObject("SceneDriver").AddComponent<SceneDriver>();
		CareerChildData data = new CareerChildData();
		data.mDirectorId = directorId;
		Singleton<SceneDirectorManager>.Instance().CreateLevelDirector(data);
		Singleton<SceneDirectorManager>.Instance().OnScenceInit();
	}

	private static Color Rgb(float r, float g, float b)
	{
		return new Color(r / 255, g / 255, b / 255, 1);
	}

	private static void Near(Color expected, Color actual)
	{
		Assert.Equal(expected.r, actual.r, 3);
		Assert.Equal(expected.g, actual.g, 3);
		Assert.Equal(expected.b, actual.b, 3);
	}

	[Fact]
	public void StaticDirectorSetsFogAmbientAndSkyAndLowQualityTurnsFogOff()
	{
		NewLevel(1, EGAME_QUALITY.HIGH);
		Assert.True(RenderSettings.fog);
		Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
		Assert.Equal(60, RenderSettings.fogStartDistance);
		Assert.Equal(400, RenderSettings.fogEndDistance);
		Near(Rgb(180, 190, 200), RenderSettings.fogColor);
		Near(Rgb(102, 108, 120), RenderSettings.ambientLight);
		Assert.Equal("SkyBox/Day", RenderSettings.skybox.name);
		Near(Rgb(128, 128, 128), RenderSettings.skybox.GetColor("_Tint"));

		// The same level again, on a clean game set to low quality.
		EngineHost.Reset();
		TestGame.ResetManagers();
		NewLevel(1, EGAME_QUALITY.LOW);
		Assert.False(RenderSettings.fog);
		Near(Rgb(102, 108, 120), RenderSettings.ambientLight);
	}

	[Fact]
	public void ActivityDirectorBlendsOverTimeAndRainsInItsWindow()
	{
		NewLevel(2, EGAME_QUALITY.HIGH);
		Near(Rgb(230, 170, 120), RenderSettings.fogColor);
		Near(Rgb(200, 160, 120), RenderSettings.ambientLight);
		Assert.Null(GameObject.Find("Rain(Clone)"));

		// Half of the 60 s blend; the rain began at 20 s and has come in fully.
		EngineHost.RunFrames(30 * 60);
		Near(Color.Lerp(Rgb(200, 160, 120), Rgb(60, 60, 100), 0.5f), RenderSettings.ambientLight);
		Near(Color.Lerp(Rgb(230, 170, 120), Rgb(70, 70, 110), 0.5f), RenderSettings.fogColor);
		Assert.Equal(0.5f, RenderSettings.skybox.GetFloat("_Blend"), 2);
		GameObject rain = GameObject.Find("Rain(Clone)");
		Assert.NotNull(rain);
		Assert.Equal(1, rain.GetComponent<AudioSource>().volume);
		Assert.Equal(Camera.main.transform.position + WeatherManager.CAMERA_OFFSET, rain.transform.position);

		// In a tunnel the rain is hidden; it stops for good 30 s after it began.
		Singleton<SceneDirectorManager>.Instance().Suspend(ESCENE_EFFECT_CONTROL_TYPE.Weather);
		Assert.False(rain.activeSelf);
		Singleton<SceneDirectorManager>.Instance().Resume(ESCENE_EFFECT_CONTROL_TYPE.Weather);
		Assert.True(rain.activeSelf);
		EngineHost.RunFrames(21 * 60);
		Assert.True(rain == null);
	}
}
