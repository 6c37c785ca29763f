/*
 * On Init with a non-null table, sets the scene fog colour to mDefaultFogColor.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GlobalEnvironmentData_Fog : GlobalEnvironmentData  
{
	public GlobalEnvironmentData_Fog() {
	}
	public GlobalEnvironmentData_Fog(GlobalEnvironmentData_Fog other) : base(other) {
	}
	public override void Init(PDTable pdTable) {
		if (null == pdTable)
			return;
		RenderSettings.fogColor = mDefaultFogColor;
	}
	public Color mDefaultFogColor;
}
