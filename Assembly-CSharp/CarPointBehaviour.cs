/*
 * Scales this object each frame by its distance to the main camera. The scale runs from mMinSize
 * at distance 0 to mMaxSize at 150 units and stays at the maximum beyond that, because
 * Vector3.Lerp clamps. At 75 units the scale is (1.9, 1.9, 1.9).
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CarPointBehaviour : MonoBehaviour  
{
	public CarPointBehaviour() {
		mMinSize = new Vector3(1f, 1f, 1f);
		mMaxSize = new Vector3(2.8f, 2.8f, 2.8f);
	}
	public virtual void Update() {
		if (!Camera.main)
			return;
		var distance = Vector3.Distance(transform.position, Camera.main.transform.position);
		transform.localScale = Vector3.Lerp(mMinSize, mMaxSize, distance / 150f);
	}
	public virtual void Main() {
	}
	public Vector3 mMinSize;
	public Vector3 mMaxSize;
}
