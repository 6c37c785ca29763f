using System;
using CarPhy;

/// <summary>
/// A computer car: AI physics following the racing line, driven by a TraceAIController.
/// </summary>
[Serializable]
public class TraceAIPlayerCraft : CraftBase
{
	protected TraceAIPlayerCraft(int carId, bool dontDestroyOnLoad)
		: base(LoadNative(carId, dontDestroyOnLoad).transform, CraftDataManager.Instance().GetData(carId), (int)ECAR_PHYSICS_TYPE.LOCAL_MULTIPLAYER)
	{
	}

	public static TraceAIPlayerCraft CreateObj(int carId, bool dontDestroyOnLoad)
	{
		return new TraceAIPlayerCraft(carId, dontDestroyOnLoad);
	}

	protected override ControllerBase CreateController()
	{
		return new TraceAIController(this);
	}
}
