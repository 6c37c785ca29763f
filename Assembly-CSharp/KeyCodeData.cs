/*
 * Keeps a display name given at construction and returns it unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class KeyCodeData {
	private string mDisplayName;
	
	public KeyCodeData (string displayName)
	{
		mDisplayName = displayName;
	}
	
	public virtual string GetDisplayName () {
		return mDisplayName;
	}
}
