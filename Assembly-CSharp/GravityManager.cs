/*
 * Turns the device accelerometer into steering and throttle input when tilt control is on, through
 * a lazily created single instance. The on/off state is loaded from player settings at
 * construction and copied into CarController.mGravity whenever it changes. It is written back to
 * settings only when SaveGravity is called. The axis readers return 0 while tilt control is off.
 */
using UnityEngine;
using CarPhy;
using System;

[Serializable]
public class GravityManager {
	
	private readonly float mSensityvity;
	
	private static GravityManager mInstance;
	private bool mGravityState;
	private float mLastVertical,mLastHorizontal;
	
	private const string GRAVITY_KEY = "Gravity_Control";

	public GravityManager ()
	{
		mSensityvity = 4.5f;
		
		// Tilt control is enabled when no setting has been saved yet.
		mGravityState = PlayerSettingsManager.Instance().GetBoolean(GRAVITY_KEY,true);
		
		CarController.mGravity = mGravityState;
		
	}

	public static GravityManager Instance ()
	{
		if(mInstance == null)
			mInstance = new GravityManager();
		
		return mInstance;
	}
	
	public virtual void SetGravity (bool gravity)
	{
		// Changes only the in-memory state and the car controller flag; call SaveGravity to
		// persist it.
		mGravityState = gravity;
		
		if(mGravityState)
            SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(GAME_MESSAGE_TEXT.SETTING_GRAVITY_OPEN), 2, 1000);
		else
            SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(GAME_MESSAGE_TEXT.SETTING_GRAVITY_CLOSE), 2, 1000);

        CarController.mGravity = mGravityState;
	}
	
	
	public virtual bool GetGravity ()
	{
		return mGravityState;
	}
	
	public virtual void SaveGravity ()
	{
		PlayerSettingsManager.Instance().SetBoolean(GRAVITY_KEY,mGravityState);
		PlayerSettingsManager.Instance().Save();
	}
	
	public virtual float Vertical ()
	{	
		if(! mGravityState)  return 0;

		// If acceleration.z is -0.2, this gives 0.2 * 4.5 = 0.9, which is then limited to plus or
		// minus CarController.forward.
		return Mathf.Clamp(- Input.acceleration.z * mSensityvity , - CarController.forward,CarController.forward);		

	}
	
	public virtual float Horizontal () 
	{
		if(!mGravityState) return 0;
		return Mathf.Clamp(- Input.acceleration.y * mSensityvity, - CarController.rotate,CarController.rotate);
	}
	
	public virtual float GetRawHorizontal ()
	{
		// Unlike Horizontal, there is no sensitivity scaling; the raw tilt is only kept within -1
		// to 1.
		return mGravityState ? Mathf.Clamp(-Input.acceleration.y,-1.0f,1.0f) : 0;
	}
	
	public virtual float GetRawVertical ()
	{
		return mGravityState ? Mathf.Clamp(-Input.acceleration.z,-1.0f,1.0f) : 0;
	}
    public virtual void Main(){}
}
