using System;
using UnityEngine;

/// <summary>
/// A mirror in the scene: the mirror plane (the prefab at its path, drawn by MirrorBehaviour) and a
/// reflection camera that draws the objects of the mirror's layer into the plane's render texture.
/// The camera is made the first time the plane is drawn; before each draw it is put at the main
/// camera's reflection in the plane, whose normal is the plane's up.
/// </summary>
[Serializable]
public class MirrorObject
{
	private const string REFLECTION_PROPERTY = "_ReflectionTex";

	private GameObject mMirror;
	private RenderTexture mRenderTex;
	private Camera mReflectCamera;
	private int mLayer;

	public static MirrorObject CreateMirrorObject(int rtSize, string mirrorObjectPath)
	{
		GameObject go = ObjectLoader.LoadGameObject(mirrorObjectPath);
		if (go == null)
			return null;
		MirrorObject mirror = new MirrorObject();
		mirror.mMirror = go;
		mirror.mRenderTex = new RenderTexture(rtSize, rtSize, 16);
		MirrorBehaviour behaviour = go.GetComponent<MirrorBehaviour>();
		if (!behaviour)
			behaviour = go.AddComponent<MirrorBehaviour>();
		behaviour.CreateMesh();
		behaviour.SetObject(mirror);
		return mirror;
	}

	virtual public void SetObjectLayer(int layer)
	{
		mLayer = layer;
		if (mReflectCamera)
			mReflectCamera.cullingMask = 1 << mLayer;
	}

	virtual public void SetCamera(Renderer renderer, float clipPlaneOffset)
	{
		GameObject go = new GameObject("MirrorCamera " + mMirror.name);
		mReflectCamera = go.AddComponent<Camera>();
		// Off, so that it draws only when the mirror is drawn.
		mReflectCamera.enabled = false;
		mReflectCamera.targetTexture = mRenderTex;
		mReflectCamera.cullingMask = 1 << mLayer;
		mReflectCamera.nearClipPlane = clipPlaneOffset;
		renderer.sharedMaterial.SetTexture(REFLECTION_PROPERTY, mRenderTex);
	}

	/// <summary>
	/// The plane is moved clipPlaneOffset along its normal, so the mirror's own surface is not
	/// reflected in it.
	/// </summary>
	virtual public void OnWillRenderObject(Renderer renderer, Transform mirror, float clipPlaneOffset)
	{
		Camera camera = Camera.main;
		if (!camera || !mReflectCamera)
			return;
		Vector3 normal = mirror.up;
		Vector3 planePoint = mirror.position + normal * clipPlaneOffset;
		Transform view = camera.transform;
		mReflectCamera.transform.position = view.position - normal * (2 * Dot(view.position - planePoint, normal));
		mReflectCamera.transform.rotation = Quaternion.LookRotation(Reflect(view.forward, normal));
		mReflectCamera.fieldOfView = camera.fieldOfView;
		mReflectCamera.aspect = camera.aspect;
		mReflectCamera.Render();
	}

	virtual public void Release()
	{
		if (mReflectCamera)
			UnityEngine.Object.Destroy(mReflectCamera.gameObject);
		if (mMirror)
			UnityEngine.Object.Destroy(mMirror);
		mReflectCamera = null;
		mMirror = null;
		mRenderTex = null;
	}

	private static float Dot(Vector3 a, Vector3 b)
	{
		return a.x * b.x + a.y * b.y + a.z * b.z;
	}

	private static Vector3 Reflect(Vector3 direction, Vector3 normal)
	{
		return direction - normal * (2 * Dot(direction, normal));
	}
}
