/*
 * An animated camera that orbits a player's craft while a full-screen mask fades according to a
 * keyframe list, and jumps between preset offset positions at flagged keyframes. SetupParam
 * resolves the target craft, places the camera at the first offset, switches the player camera off
 * and loads the mask material and keyframes. Each ChildUpate then orbits the target, applies any
 * pending position jump, eases the field of view toward 60 and interpolates mAlpha from the
 * keyframes. DoRender draws the mask with that alpha after the frame. Once the offsets run out the
 * camera copies the player camera's pose, and OnDestroy hands control back to the player camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mask keyframe: alpha mTargetValue is reached at mTimeKey seconds into the animation, and
/// mChangePos requests a jump to the next offset when the timeline enters the segment that starts
/// at this key.
/// </summary>
[Serializable]
public class BlinkingData{
	public float mTargetValue = 0f;
	public float mTimeKey = 0f;
	public bool mChangePos = false;

	public BlinkingData(){}

	public BlinkingData(float tV, float tK, bool changePos){
		mTargetValue = tV;
		mTimeKey = tK;
		mChangePos = changePos;
	}
}

[Serializable]
public class ARoundCameraBehaviour : AnimCameraBaseBehaviour {
	private Transform mTargetTransform = null;
	private float mRotateSpeed;
	private Material mMaskMat;
	private float mAlpha;
	private List<BlinkingData> mAlphaList = new List<BlinkingData>();
	/// <summary>
	/// Index of the keyframe segment the timeline is in; the scan in ChildUpate starts here so
	/// earlier segments are not rechecked.
	/// </summary>
	private int mBlinkingIndex;
	private bool mNeedChangePos = false;
	private List<Vector3> mPosList = new List<Vector3>();
	private int mPosIndex;
	private float mDelta = 0f;
	private float mFOVTimePass = 0;

	protected override void SetupParam (ParamTable pt){
		mRotateSpeed = pt.GetFloat ("RotateSpeed");
		int targetID = pt.GetInt ("TargetId");
		Player player = Singleton<PlayerManager>.Instance ().GetPlayer (targetID);
		if (player != null && player.GetPlayerCraft () != null) {
			mTargetTransform = player.GetPlayerCraft().GetNative();
			if (!mTargetTransform){
				DebugLog.Error("Missing target transform id-" + targetID);
				return;
			}
		}
		else{
			DebugLog.Error("Missing target transform id-" + targetID);
			return;
		}

		mPosIndex = 0;
		// Offsets are in the target's local space; UpdatePos rotates them by the target's
		// rotation.
		mPosList = (List<Vector3>)pt.GetObject("PosList");
		if (mPosList.Count == 0){
			DebugLog.Error("Missing PosList");
			return;
		}

		UpdatePos(mPosIndex);

		PlayerCamera cam = CameraManager.Instance().GetPlayerCamera();
		// The player camera stays off while this animation runs; OnDestroy switches it back on.
		if(cam != null)
			cam.SetActive (false);
		
		mMaskMat = ObjectLoader.LoadMaterial ("Mask/Blink");
		mAlphaList = (List<BlinkingData>)pt.GetObject("BlinkingList");
	}

	protected override void ChildUpate (float deltaTime){
		if (mTimePass <= mTotalTime) {
			// The flag is set further down in this method, so a jump takes effect on the frame
			// after the keyframe that asked for it.
			if(mNeedChangePos){
				mPosIndex++;
				if(mPosIndex >=0 && mPosIndex < mPosList.Count)
					UpdatePos(mPosIndex);
				else{
					// Past the last offset: FOV easing restarts from 55 while the camera follows
					// the player camera below.
					mFOVTimePass = 0;
					mCamera.fieldOfView = 55;
				}
				mNeedChangePos = false;
			}

			if(mPosIndex >=0 && mPosIndex < mPosList.Count){
				// Orbiting pauses while the mask is fully opaque (alpha exactly 1); otherwise the
				// camera circles the target's up axis at mRotateSpeed degrees per second, faces
				// it, then pitches 12 degrees about its local x axis.
				if (IsVaild() && mAlpha != 1) {
					transform.RotateAround (mTargetTransform.position, mTargetTransform.up, mRotateSpeed * deltaTime);
					transform.LookAt (mTargetTransform);
					transform.rotation = transform.rotation * Quaternion.Euler (-12, 0, 0);
				}
			}
			else{
				PlayerCamera cam = CameraManager.Instance().GetPlayerCamera();
				if(cam != null && cam.GetCamera()){
					if(cam.GetCamera()){
						transform.position = cam.GetCamera().transform.position;
						transform.rotation = cam.GetCamera().transform.rotation;
						mCamera.fieldOfView = 55;
					}
				}
				else
					Debug.Log("Missing Main-Camera");
			}

			mFOVTimePass += deltaTime;
			// Lerp's t is clamped to 1, so the FOV reaches 60 once 0.8 s have passed since the
			// last reset; since it starts from the current FOV each frame, it converges sooner,
			// e.g. at 0.4 s it moves halfway from the current value to 60.
			mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, 60, mFOVTimePass/0.8f);

			mTimePass += deltaTime;
			// After the last key time, alpha holds the last keyframe's value.
			if (mTimePass >= mAlphaList[mAlphaList.Count -1].mTimeKey)
				mAlpha = mAlphaList[mAlphaList.Count - 1].mTargetValue;
			else{
				for(int i= mBlinkingIndex; i < mAlphaList.Count; i++){
					if (mTimePass >= mAlphaList[i].mTimeKey &&
					    mTimePass < mAlphaList[i+1].mTimeKey){
						if(mBlinkingIndex != i)
							mNeedChangePos = mAlphaList[i].mChangePos;
						mBlinkingIndex = i;
						// Example: keys at 1 s (alpha 0) and 3 s (alpha 1) with mTimePass 2 give
						// mDelta 0.5 and mAlpha 0.5.
						mDelta = (mTimePass - mAlphaList[i].mTimeKey) / (mAlphaList[i+1].mTimeKey - mAlphaList[i].mTimeKey);
						mAlpha = Mathf.Lerp (mAlphaList[i].mTargetValue, mAlphaList[i+1].mTargetValue, mDelta);
					}
				}
			}
		}
	}

	protected override IEnumerator DoRender () {
		// Without the mask material nothing is drawn.
		if (!mMaskMat){ yield break;}

		// Wait until all frame rendering is done
		yield return new WaitForEndOfFrame();

		// Set up our 2D item drawing
		GL.PushMatrix();
		mMaskMat.SetPass(0);
		mMaskMat.SetFloat ("_Alpha", mAlpha);
		
		// GUI coord system
		GL.Color(new Color (1, 1, 1, 1));
		GL.LoadOrtho();		
		GL.Begin(GL.QUADS);
		// One quad covering the whole viewport in 0..1 orthographic coordinates, with UVs matching
		// its corners.
		GL.TexCoord(new Vector3(0, 0, 0));	GL.Vertex3(0, 0, 0);
		GL.TexCoord(new Vector3(0, 1, 0));	GL.Vertex3(0, 1, 0);
		GL.TexCoord(new Vector3(1, 1, 0));	GL.Vertex3(1, 1, 0);
		GL.TexCoord(new Vector3(1, 0, 0));	GL.Vertex3(1, 0, 0);
		GL.End();
		GL.PopMatrix();
	}

	protected override void OnDestroy(){
		if (mAnimCamera != null)
			mAnimCamera.Detach ();

		if (mCamera && mCamera.gameObject)
			GameObject.Destroy (mCamera.gameObject);
		
		PlayerCamera cam = CameraManager.Instance().GetPlayerCamera();
		if(cam != null)
			cam.SetActive (true);
	}

	/// <summary>
	/// World position = target position + target rotation * offset, so an offset of (0, 2, -5) puts
	/// the camera 2 units above and 5 behind the target in its own frame, following its heading.
	/// </summary>
	void UpdatePos(int index){
		if(mPosIndex >=0 && mPosIndex < mPosList.Count)
			this.transform.position = mTargetTransform.position + mTargetTransform.rotation * mPosList[index];
	}

	public override void Main (){}
}
