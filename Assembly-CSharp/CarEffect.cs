/*
 * Wraps a scene object as a timed effect. SetNative stores the object and runs the Init hook,
 * AttachTo parents it with the stored local transform, and Update hides it once elapsed time
 * reaches mLifeTime. ReBorn restarts that time; Terminate hides and unparents the object.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CarEffect
{
	public GameObject 	mNativeObj;
	public Transform	mParent;
	public Vector3		mLocalPosition;
	public Quaternion	mLocalRotation;
	public Vector3		mLocalScale;
	public float		mLifeTime;
	public float		mCurrentLifeTime;
	public CarEffect()
	{
		mLocalScale = Vector3.one;
	}
	public virtual void Terminate()
	{
		SetShow(false);
		mNativeObj.transform.parent = null;
	}
	public virtual void SetNative(GameObject obj)
	{
		mNativeObj = obj;
		Init();	
	}
	public virtual bool IsShow()
	{
		return mNativeObj && mNativeObj.active;	
	}
	public virtual void ReBorn()
	{
		mCurrentLifeTime = 0;	
	}
	public virtual void Update(float deltaTime)
	{
		if ( !IsShow() )
			return ;
		// Elapsed time is compared before deltaTime is added, so hiding happens on the update
		// after the limit is passed. A zero mLifeTime hides the effect on its first update.
		if (mCurrentLifeTime >= mLifeTime)
			SetShow(false);
		mCurrentLifeTime += deltaTime;
	}
	public virtual void SetShow(bool show)
	{
		if ( mNativeObj )
			mNativeObj.SetActiveRecursively(show);
	}
	public virtual void AttachTo(Transform parent)
	{
		Transform trans 	= mNativeObj.transform;
		mParent				= parent;
		trans.parent 		= mParent;
		trans.localPosition = mLocalPosition;
		trans.localRotation = mLocalRotation;
		trans.localScale	= mLocalScale;
	}
	protected virtual void Init() { }
	public virtual void Main() { }
}
