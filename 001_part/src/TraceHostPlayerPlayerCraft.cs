using System;
using CarPhy;
using UnityEngine;

/// <summary>
/// The host's car: player physics driven by a TraceHostPlayerController.
/// </summary>
[Serializable]
public class TraceHostPlayerPlayerCraft : CraftBase
{
	protected TraceHostPlayerPlayerCraft(Transform transform, CraftData craftData)
		: base(transform, craftData, (int)ECAR_PHYSICS_TYPE.PLAYER)
	{
	}

	public static TraceHostPlayerPlayerCraft CreateObj(int carId, bool dontDestroyOnLoad)
	{
		GameObject go = LoadNative(carId, dontDestroyOnLoad);
		return new TraceHostPlayerPlayerCraft(go.transform, CraftDataManager.Instance().GetData(carId));
	}

	protected override ControllerBase CreateController()
	{
		return new TraceHostPlayerController(this);
	}
}
