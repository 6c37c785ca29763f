using System;
using UnityEngine;

/// <summary>
/// The reflection the host's car body shows: a camera on the car renders its surroundings into a
/// render texture that the body's material reflects. It renders on request (UpdateCubeMap, e.g.
/// entering or leaving a tunnel) and, unless the device uses the low-spec maps, every
/// UPDATE_INTERVAL seconds as well.
/// </summary>
[Serializable]
public class RealTimeCubeMapManager : Singleton<RealTimeCubeMapManager>
{
	public const int RENDER_TEX_SIZE = 128;
	public const float UPDATE_INTERVAL = 0.5f;
	private const string CUBE_PROPERTY = "_Cube";

	private Camera mCamera;
	private float mTimePass;
	private bool mNeedUpdate;

	virtual public void CreateRenderTexObject(CraftBase craft, Transform native)
	{
		OnBeforDestoryScene();
		GameObject go = new GameObject("RealTimeCubeMap");
		go.transform.parent = native;
		go.transform.localPosition = Vector3.zero;
		mCamera = go.AddComponent<Camera>();
		// Off, so that it draws only when this manager renders it.
		mCamera.enabled = false;
		mCamera.targetTexture = new RenderTexture(RENDER_TEX_SIZE, RENDER_TEX_SIZE, 16);
		MeshRenderer body = craft.GetCarMain() ? craft.GetCarMain().GetComponentInChildren<MeshRenderer>() : null;
		if (body && body.material)
			body.material.SetTexture(CUBE_PROPERTY, mCamera.targetTexture);
		mNeedUpdate = true;
	}

	virtual public void UpdateCubeMap()
	{
		mNeedUpdate = true;
	}

	virtual public void LateUpdate(float deltaTime)
	{
		if (!mCamera)
			return;
		mTimePass += deltaTime;
		if (mTimePass >= UPDATE_INTERVAL && EUPDATE_CUBE_MAP_TYPE.LOW_SPEC != QualitySettingManager.Instance().GetCubemapUpdateType())
			mNeedUpdate = true;
		if (!mNeedUpdate)
			return;
		mCamera.Render();
		mTimePass = 0;
		mNeedUpdate = false;
	}

	virtual public void OnBeforDestoryScene()
	{
		if (mCamera)
			UnityEngine.Object.Destroy(mCamera.gameObject);
		mCamera = null;
		mTimePass = 0;
		mNeedUpdate = false;
	}
}
