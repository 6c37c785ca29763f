using System;
using UnityEngine;

/// <summary>
/// The blob shadow under a car: an object made from a prefab that follows the car's model node on
/// the flat, and that can be shown or hidden.
/// </summary>
[Serializable]
public class CraftShadow
{
	private GameObject mCarMain;
	private GameObject mShadow;

	public CraftShadow(GameObject carMain, string prefName)
	{
		mCarMain = carMain;
		mShadow = ObjectLoader.LoadGameObject(prefName);
		if (mShadow != null)
			UpdateShadowPos();
	}

	public virtual void Show(bool on)
	{
		if (mShadow != null)
			mShadow.SetActive(on);
	}

	/// <summary>
	/// Keeps the shadow under the car, turned with it about the vertical only.
	/// </summary>
	public virtual void UpdateShadowPos()
	{
		if (mShadow == null || !mCarMain)
			return;
		Vector3 forward = mCarMain.transform.rotation * new Vector3(0, 0, 1);
		forward.y = 0;
		mShadow.transform.position = mCarMain.transform.position;
		if (forward != Vector3.zero)
			mShadow.transform.rotation = Quaternion.LookRotation(forward);
	}

	public virtual void Destroy()
	{
		if (mShadow != null)
			UnityEngine.Object.Destroy(mShadow);
		mShadow = null;
	}
}
