using System;
using UnityEngine;

/// <summary>
/// A camera of its own that draws into a render texture, for a preview shown in the menus
/// (UiRenderTexture), with the id RenderTexManager knows it by.
/// </summary>
[Serializable]
public class RenderTexObject
{
	private int			mID;
	private GameObject	mCameraObj;
	private Camera		mCamera;

	public RenderTexObject(int id, int width, int height, int depth)
	{
		mID = id;
		mCameraObj = new GameObject("RenderTexCamera" + id);
		mCamera = mCameraObj.AddComponent<Camera>();
		mCamera.targetTexture = new RenderTexture(width, height, depth);
	}

	public virtual int GetID()
	{
		return mID;
	}

	public virtual Camera GetCamera()
	{
		return mCamera;
	}

	public virtual void Destroy()
	{
		UnityEngine.Object.Destroy(mCameraObj);
	}
}
