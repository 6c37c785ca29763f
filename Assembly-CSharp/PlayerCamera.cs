using System;
using UnityEngine;

/// <summary>
/// Makes a camera chase a car: it eases toward a point behind and above the car and looks at it.
/// While inactive (an animated camera has the view) it is switched off and stays put.
/// </summary>
[Serializable]
public class PlayerCamera
{
	private static readonly Vector3 CHASE_OFFSET = new Vector3(0, 2.5f, -6.0f);
	// Share of the way to the chase point closed per second.
	private const float FOLLOW_RATE = 8.0f;
	private Camera mCamera;
	private Transform mTarget;
	private bool mActive = true;

	public PlayerCamera(Camera camera, Transform target)
	{
		mCamera = camera;
		mTarget = target;
		if (mCamera && mTarget)
		{
			mCamera.transform.position = GetChasePoint();
			mCamera.transform.LookAt(mTarget);
		}
	}

	public virtual Camera GetCamera()
	{
		return mCamera;
	}

	public virtual void SetActive(bool active)
	{
		mActive = active;
		if (mCamera)
			mCamera.enabled = active;
	}

	public virtual void Update(float deltaTime)
	{
		if (!mActive || !mCamera || !mTarget)
			return;
		mCamera.transform.position = Vector3.Lerp(mCamera.transform.position, GetChasePoint(), deltaTime * FOLLOW_RATE);
		mCamera.transform.LookAt(mTarget);
	}

	private Vector3 GetChasePoint()
	{
		return mTarget.position + mTarget.rotation * CHASE_OFFSET;
	}
}
