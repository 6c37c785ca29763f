using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Animated cameras: each is a camera object with the behaviour of its kind, given an id and its
/// parameter table, updated each frame until it ends. GetParamTable hands out a fresh copy of a
/// kind's parameters for the caller to complete (the target id).
/// </summary>
[Serializable]
public class AnimCameraManager : Singleton<AnimCameraManager>
{
	private List<AnimCameraBaseBehaviour> mCameras = new List<AnimCameraBaseBehaviour>();
	private int mNextId = 1;

	public AnimCameraManager()
	{
	}

	public virtual ParamTable GetParamTable(int id)
	{
		if (id == (int)EAnimCamera_Type.StartARoundCamera)
			return CreateStartARoundParam();
		return null;
	}

	public virtual void CreateAnimCamera(EAnimCamera_Type type, ParamTable pt)
	{
		GameObject go = new GameObject(type.ToString());
		Camera camera = go.AddComponent<Camera>();
		// The start camera circling the car is the only kind there is.
		AnimCameraBaseBehaviour behaviour = go.AddComponent<ARoundCameraBehaviour>();
		behaviour.SetCamera(mNextId++, new AnimCamera(camera));
		behaviour.SetParam(pt);
		mCameras.Add(behaviour);
	}

	public virtual void Update(float deltaTime)
	{
		AnimCameraBaseBehaviour[] cameras = mCameras.ToArray();
		for (int i = 0; i < cameras.Length; ++i)
		{
			if (cameras[i])
				cameras[i].OnUpdate(deltaTime);
		}
	}

	/// <summary>
	/// Drops a camera that ended; its behaviour cleans up after.
	/// </summary>
	public virtual void Terminal(int id)
	{
		mCameras.RemoveAll(delegate(AnimCameraBaseBehaviour camera) { return !camera || camera.GetID() == id; });
	}

	public virtual void OnSceneDestroy()
	{
		AnimCameraBaseBehaviour[] cameras = mCameras.ToArray();
		mCameras.Clear();
		for (int i = 0; i < cameras.Length; ++i)
		{
			if (cameras[i])
				cameras[i].TerminalImmediate();
		}
	}

	/// <summary>
	/// The start camera: 3.5 s circling the host's car from two points, with a black mask that
	/// fades out, back in to jump to the next point, and out again on the chase view.
	/// </summary>
	private ParamTable CreateStartARoundParam()
	{
		ParamTable pt = new ParamTable();
		pt.SetFloat("TotalTime", 3.5f);
		pt.SetInt("Loop", 0);
		pt.SetInt("IsAutoDelete", 1);
		pt.SetFloat("RotateSpeed", 20.0f);
		List<Vector3> posList = new List<Vector3>();
		posList.Add(new Vector3(4.0f, 1.5f, 6.0f));
		posList.Add(new Vector3(-4.0f, 1.2f, -5.0f));
		pt.SetObject("PosList", posList);
		List<BlinkingData> blinking = new List<BlinkingData>();
		blinking.Add(new BlinkingData(1, 0, false));
		blinking.Add(new BlinkingData(0, 0.3f, false));
		blinking.Add(new BlinkingData(0, 1.3f, false));
		blinking.Add(new BlinkingData(1, 1.5f, true));
		blinking.Add(new BlinkingData(0, 1.8f, false));
		blinking.Add(new BlinkingData(0, 2.8f, false));
		blinking.Add(new BlinkingData(1, 3.0f, true));
		blinking.Add(new BlinkingData(0, 3.3f, false));
		pt.SetObject("BlinkingList", blinking);
		return pt;
	}
}
