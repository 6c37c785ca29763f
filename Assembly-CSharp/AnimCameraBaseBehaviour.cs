/*
 * Base for scripted camera animations. SetCamera binds an AnimCamera and its Camera, and SetParam
 * reads TotalTime, Loop and IsAutoDelete before handing the table to the subclass's SetupParam.
 * Each OnUpdate runs the subclass's ChildUpate and then CheckFinish, and OnPostRender runs
 * DoRender. Subclasses advance mTimePass themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AnimCameraBaseBehaviour : MonoBehaviour {
	protected int mAnimId;
	protected AnimCamera mAnimCamera = null;
	protected Camera mCamera = null;

	protected float mTotalTime;
	protected float mTimePass;

	protected bool mLoop;
	protected bool mIsAutoDelete;

	public virtual void SetCamera (int id, AnimCamera animCam){
		if (animCam == null) {
			DebugLog.Error("Missing Anim-Camera Id:" + id);
			return;
		}
			

		mAnimId = id;
		mAnimCamera = animCam;
		mCamera = mAnimCamera.GetCamera ();
	}

	public virtual void SetParam (ParamTable pt){
		if(null == pt){
			DebugLog.Error ("Missing ParamData!!!!!");
			return;
		}

		mTotalTime = pt.GetFloat("TotalTime");
		mLoop = pt.GetBool("Loop");
		// Auto-delete applies only to non-looping animations.
		if(!mLoop)
			mIsAutoDelete = pt.GetBool("IsAutoDelete");
		else
			mIsAutoDelete = false;

		SetupParam (pt);
	}

	/// <summary>
	/// Unlike Terminal, skips AnimCameraManager and only runs OnDestroy.
	/// </summary>
	public virtual void TerminalImmediate (){
		OnDestroy ();
	}

	public virtual void Terminal (){
		Singleton<AnimCameraManager>.Instance ().Terminal (mAnimId);
		OnDestroy ();
	}

	public virtual bool IsVaild (){
		return mCamera != null && mAnimCamera != null;
	}

	public virtual IEnumerator OnPostRender () {
		return DoRender ();
	}

	public virtual int GetID (){
		return mAnimId;
	}

	public virtual void OnUpdate (float deltaTime){
		ChildUpate (deltaTime);
		CheckFinish ();
	}

	protected virtual void CheckFinish (){
		// A looping animation restarts from 0; a non-looping one ends through Terminal if
		// auto-delete is set, or otherwise stays at its end time.
		if (mTimePass >= mTotalTime) {
			if(mLoop){
				mTimePass = 0;
			}
			else{
				if(mIsAutoDelete)
					Terminal();
			}
		}
	}

	protected virtual IEnumerator DoRender () {
		yield break;
	}
	
	protected virtual void ChildUpate (float deltaTime){}

	protected virtual void OnDestroy (){}

	protected virtual void SetupParam (ParamTable pt){}

	public virtual void Main (){}
}
