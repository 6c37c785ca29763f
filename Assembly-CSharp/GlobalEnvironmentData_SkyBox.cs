/*
 * On Init with a non-null table, loads the material at mSkyPath and sets it as the scene skybox.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GlobalEnvironmentData_SkyBox : GlobalEnvironmentData  
{
	public GlobalEnvironmentData_SkyBox() {
	}
	public GlobalEnvironmentData_SkyBox(GlobalEnvironmentData_SkyBox other) : base(other) {
		// string.Copy throws on null, so the source object must have a sky path.
		mSkyPath = string.Copy(other.mSkyPath);
	}
	public override void Init(PDTable pdTable) {
		if (null == pdTable)
			return;
		var tmp = ObjectLoader.LoadMaterial(mSkyPath);
		RenderSettings.skybox = tmp;
	}
	public string mSkyPath;
}
