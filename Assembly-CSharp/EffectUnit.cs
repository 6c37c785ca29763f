/*
 * Applies one operation to every non-null CarEffect in its array. Play restarts each timer and
 * shows hidden effects, Stop restarts timers and hides shown ones, and UpdateEffectTime sets one
 * lifetime on all of them. After Terminate ends each effect and drops the array, every method
 * returns at once.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EffectUnit
{
	public int mEffectType;
	public CarEffect[] mEffects;
	public virtual void Terminate()
	{
		if ( mEffects == null )
			return ;
		for ( int i = 0; i < mEffects.Length; ++i) 
			if ( mEffects[i] != null )
				mEffects[i].Terminate();
		mEffects = null;
	}
	public virtual void UpdateEffectTime(float liftTime)
	{
		if ( mEffects == null )
			return ;
		for(int i = 0; i < mEffects.Length; ++i)
			if(mEffects[i] != null) 
				mEffects[i].mLifeTime = liftTime;
	}
	public virtual void Play()
	{
		if ( mEffects == null )
			return ;
		for ( int i = 0; i < mEffects.Length; ++i) 
			if ( mEffects[i] != null )
			{	
				mEffects[i].ReBorn();
				if ( !mEffects[i].IsShow() )
					mEffects[i].SetShow(true);
			}
	}
	public virtual void Stop()
	{
		if ( mEffects == null )
			return ;
		for ( int i = 0; i < mEffects.Length; ++i) 
			if ( mEffects[i] != null )
			{	
				mEffects[i].ReBorn();
				if ( mEffects[i].IsShow() )
					mEffects[i].SetShow(false);
			}
	}	
}
