/*
 * Base data for an environment colour transition. Play and Stop only toggle mIsPlay, which the
 * subclasses' LateUpdate checks. Init, CreateEffect, StopEffect and LateUpdate do nothing here.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class EnvironmentData  
{
	public EnvironmentData() {
	}
	/// <summary>
	/// Copies id, type, change time and the start and end colours; the current colour, elapsed time
	/// and play flag keep their defaults.
	/// </summary>
	public EnvironmentData(EnvironmentData other) {
		mID = other.mID;
		mEnviromentType = other.mEnviromentType;
		mChangeTime = other.mChangeTime;
		mStartColor = other.mStartColor;
		mEndColor = other.mEndColor;
	}
	public virtual void Init(PDTable pdTable) {
	}
	public virtual void Play() {
		mIsPlay = true;
	}
	public virtual void Stop() {
		mIsPlay = false;
	}
	public virtual void CreateEffect() {
	}
	public virtual void StopEffect() {
	}
	/// <summary>
	/// The current colour also becomes the start colour, so the next transition begins from it.
	/// </summary>
	public virtual void SetCurrentColor(Color color) {
		mCurrentColor = color;
		mStartColor = mCurrentColor;
	}
	public virtual void SetColor(Color start, Color end) {
		mStartColor = start;
		mEndColor = end;
	}
	public virtual void LateUpdate(float deltaTime) {
	}
	public virtual Color GetCurrentColor() {
		return mCurrentColor;
	}
	public virtual void Main() {
	}
	public int mID;
	public int mEnviromentType;
	public float mChangeTime;
	protected float mTimePass;
	public Color mStartColor;
	public Color mCurrentColor;
	public Color mEndColor;
	protected bool mIsPlay;
}
