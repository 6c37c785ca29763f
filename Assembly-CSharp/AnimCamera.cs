using System;
using UnityEngine;

/// <summary>
/// The camera an animated camera behaviour drives, until the behaviour lets go of it.
/// </summary>
[Serializable]
public class AnimCamera
{
	private Camera mCamera;

	public AnimCamera(Camera camera)
	{
		mCamera = camera;
	}

	public virtual Camera GetCamera()
	{
		return mCamera;
	}

	public virtual void Detach()
	{
		mCamera = null;
	}
}
