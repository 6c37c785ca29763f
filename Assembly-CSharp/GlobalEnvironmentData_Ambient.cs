/*
 * On Init with a non-null table, sets the scene ambient light to mDefaultAmbient; the table's
 * contents are not read.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GlobalEnvironmentData_Ambient : GlobalEnvironmentData  
{
	public GlobalEnvironmentData_Ambient() {
	}
	public GlobalEnvironmentData_Ambient(GlobalEnvironmentData_Ambient other) : base(other) {
		mDefaultAmbient = other.mDefaultAmbient;
	}
	public override void Init(PDTable pdTable) {
		if (null == pdTable)
			return;
		RenderSettings.ambientLight = mDefaultAmbient;
	}
	private Color mDefaultAmbient;
}
