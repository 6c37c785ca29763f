using System;
using UnityEngine;

/// <summary>
/// The game's cameras: the main camera made once at start-up and kept across levels, the player
/// camera that makes it follow a car during a race, and the small-map camera above that car.
/// </summary>
[Serializable]
public class CameraManager : Singleton<CameraManager>
{
	private const string MAIN_CAMERA_NAME = "Main Camera";
	private const string MAIN_CAMERA_TAG = "MainCamera";
	private PlayerCamera mPlayerCamera;
	private SmallMapCamera mSmallMapCamera;

	public CameraManager()
	{
	}

	public static void CreateMainCamera()
	{
		GameObject go = new GameObject(MAIN_CAMERA_NAME);
		go.AddComponent<Camera>();
		// It hears the game's sound, as a scene's main camera does.
		go.AddComponent<AudioListener>();
		go.tag = MAIN_CAMERA_TAG;
		UnityEngine.Object.DontDestroyOnLoad(go);
	}

	public virtual void BeginPlayerCamera(Transform target)
	{
		mPlayerCamera = new PlayerCamera(Camera.main, target);
	}

	public virtual void EndPlayerCamera()
	{
		if (mPlayerCamera != null)
			mPlayerCamera.SetActive(true);
		mPlayerCamera = null;
	}

	public virtual PlayerCamera GetPlayerCamera()
	{
		return mPlayerCamera;
	}

	public virtual void BeginSmallMapCamera(Transform target)
	{
		mSmallMapCamera = new SmallMapCamera(target);
	}

	public virtual void EndSmallMapCamera()
	{
		if (mSmallMapCamera != null)
			mSmallMapCamera.Destroy();
		mSmallMapCamera = null;
	}

	public virtual SmallMapCamera GetSmallMapCamera()
	{
		return mSmallMapCamera;
	}

	public virtual void Update(float deltaTime)
	{
		if (mPlayerCamera != null)
			mPlayerCamera.Update(deltaTime);
		if (mSmallMapCamera != null)
			mSmallMapCamera.Update(deltaTime);
	}
}
