using System;
using CarPhy;
using UnityEngine;

/// <summary>
/// A computer car: AI physics following the racing line, driven by a TraceAIController.
/// </summary>
[Serializable]
public class TraceAIPlayerCraft : CraftBase
{
	protected TraceAIPlayerCraft(Transform transform, CraftData craftData)
		: base(transform, craftData, (int)ECAR_PHYSICS_TYPE.LOCAL_MULTIPLAYER)
	{
	}

	public static TraceAIPlayerCraft CreateObj(int carId, bool dontDestroyOnLoad)
	{
		GameObject go = LoadNative(carId, dontDestroyOnLoad);
		return new TraceAIPlayerCraft(go.transform, CraftDataManager.Instance().GetData(carId));
	}

	protected override ControllerBase CreateController()
	{
		return new TraceAIController(this);
	}
}
