using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The billboards shown on the screen during a race, by id; destroying one removes its object.
/// </summary>
[Serializable]
public class ScreenBillboardManager : Singleton<ScreenBillboardManager>
{
	private Dictionary<uint, GameObject> mBillboards = new Dictionary<uint, GameObject>();

	virtual public void DestroyBillboard(uint id)
	{
		GameObject billboard;
		if (mBillboards.TryGetValue(id, out billboard))
		{
			if (billboard)
				UnityEngine.Object.Destroy(billboard);
			mBillboards.Remove(id);
		}
	}
}
