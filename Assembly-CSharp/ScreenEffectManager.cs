using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cameras that show the race's screen effects (wind lines...): each one added draws the
/// screen-effect layer besides the scene. Cameras gone with their scene are forgotten, and
/// changing scenes takes the layer off the kept ones, so menus show no race effects.
/// </summary>
[Serializable]
public class ScreenEffectManager : Singleton<ScreenEffectManager>
{
	public const int SCREEN_EFFECT_LAYER = 30;

	private List<Camera> mScreenCameras = new List<Camera>();

	virtual public void AddScreenCamera(Camera camera)
	{
		if (!camera || mScreenCameras.Contains(camera))
			return;
		camera.cullingMask |= 1 << SCREEN_EFFECT_LAYER;
		mScreenCameras.Add(camera);
	}

	virtual public void Update(float deltaTime)
	{
		mScreenCameras.RemoveAll(camera => !camera);
	}

	virtual public void OnChangeScene()
	{
		foreach (Camera camera in mScreenCameras)
		{
			if (camera)
				camera.cullingMask &= ~(1 << SCREEN_EFFECT_LAYER);
		}
		mScreenCameras.Clear();
	}
}
