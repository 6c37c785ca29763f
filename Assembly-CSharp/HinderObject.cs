/*
 * Wraps one obstacle car. A HinderBehaviour component added to the root object tracks its life
 * state and position, and a CarCPHinder controller drives its motion. Most methods only forward to
 * the controller, and they do nothing when construction stopped early and left it null. Until
 * SetCarParam runs, the speed multiplier is zero, so the scaled delta time given to the controller
 * is zero.
 */
using System;
using UnityEngine;
using CarPhy;
using Boo.Lang;

[Serializable]
public class HinderObject : ObjectBase
{
	private int mId = 0;
	private CarCPHinder mController;
	private float mSpeedMul = 0.0f;
	private HinderBehaviour mBehaviour;
	public HinderObject(Transform transform, int id) : base(transform){
		mId = id;
		// A missing transform leaves both the behaviour and the controller null, so the object
		// stays inert.
		if(!transform){
			Debug.LogError("Misssing Transform in Hinder");
			return;
		}
		
		// The behaviour sits on the root object, so GetPosition and GetName report the root's
		// transform rather than the one passed in.
		HinderBehaviour hb = transform.root.gameObject.AddComponent<HinderBehaviour>();
		if(!hb) {
			DebugLog.Error("Missing Hinder Behaviour");
			return;
		}
		
		hb.Init(this);
		mBehaviour = hb;
		
		mController = new CarCPHinder(transform,null);	
	}

	public virtual void Clear() {
		Stop();
		if(mBehaviour)
			mBehaviour.Stop();
	}
	
	public virtual bool RealDead() {
		// Both checks return false when no behaviour was attached.
		return mBehaviour && mBehaviour.RealDead();
	}
	
	public virtual bool IsAlive() {
		return mBehaviour && mBehaviour.IsAlive();
	}
	
	public override UnityEngine.Vector3 GetPosition () {
		return !mBehaviour ? Vector3.zero : mBehaviour.transform.position;
	}

	public virtual int GetID() { return mId; }
	public virtual string GetName() { return !mBehaviour ? String.Empty : mBehaviour.transform.name; }
	
	public virtual void SetEnableControl(bool enable) {
		if(mController != null)
			mController.SetEnableControl(enable);
	}
	
	public virtual void Start() {
		if(mController != null)
			mController.Run();
	}
	
	public virtual void Stop() {
		if(mController != null)
			mController.Stop();
	}
	
	public virtual void SetStartIndex(int index, Vector3 offset) {
		if(mController != null) mController.SetStartIndex(index, offset);
	}
	
	public virtual void SetCarParam(CarParam carParam) {
		if(carParam == null) return;
			
		if(mController != null)
			mController.SetCarParam(carParam);
		
		this.mSpeedMul = carParam.GetSpeedPercent();
	}
	
	public virtual void Reset() {
		if(mController != null)
			mController.Reset();
	}
	
	public virtual void Update(float deltaTime) {
		if(mController != null){
			// The controller gets two times: deltaTime 0.02 with a speed percent of 0.5 gives a
			// scaled 0.01, while Update still receives the unscaled 0.02.
			mController.SetScaledDeltaTime(deltaTime * this.mSpeedMul);
			mController.Update(deltaTime);
		}
	}
    public override void Main()
    {
    }
}
