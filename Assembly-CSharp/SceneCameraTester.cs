/*
 * Holds seven camera-tuning numbers as public fields. OnGUI shows a Show button until it is
 * pressed, then draws one text field per value and writes each field's text back into its value on
 * every GUI pass.
 */
using System;
using UnityEngine;



//////////////////////
///
///  This is the script to adjust camera setting for special scene!!
///
//////////////////////



[Serializable]
public class SceneCameraTester : MonoBehaviour
{
	public float mMinDistance = 3.8f;
	public float mMaxDistance = 5.6f;
	public float mMinHeight = 0.8f;
	public float mMaxHeight = 1.6f;
	public float mScaleX = 5.0f;
	public float mScaleY = 5.0f;
	public float mScaleZ = 5.0f;
	public bool mShowUI;
	
	public virtual void  OnGUI()
	{
		if (mShowUI == true)
		{
			// Each field shows the value's string form, capped at 30 characters, and the typed
			// text goes straight through Convert.ToSingle.
			mMinDistance = Convert.ToSingle(GUILayout.TextField(mMinDistance.ToString(), 30));
			mMaxDistance = Convert.ToSingle(GUILayout.TextField(mMaxDistance.ToString(), 30));
			mMinHeight = Convert.ToSingle(GUILayout.TextField(mMinHeight.ToString(), 30));
			mMaxHeight = Convert.ToSingle(GUILayout.TextField(mMaxHeight.ToString(), 30));
			mScaleX = Convert.ToSingle(GUILayout.TextField(mScaleX.ToString(), 30));
			mScaleY = Convert.ToSingle(GUILayout.TextField(mScaleY.ToString(), 30));
			mScaleZ = Convert.ToSingle(GUILayout.TextField(mScaleZ.ToString(), 30));
		}
		else
		{		
			if (GUILayout.Button("Show"))
				mShowUI = true;
		}
	}

	public virtual void Main(){}
}
