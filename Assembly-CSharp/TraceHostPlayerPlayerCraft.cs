/*
 * Makes a host player car from a car id: the base class gets the transform of the object
 * LoadNative loads, the car's data from CraftDataManager and the player physics type, and
 * CreateController gives it a TraceHostPlayerController tied to this craft.
 */
using System;
using CarPhy;

/// <summary>
/// The host's car: player physics driven by a TraceHostPlayerController.
/// </summary>
[Serializable]
public class TraceHostPlayerPlayerCraft : CraftBase
{
	/// <summary>
	/// Protected, so CreateObj is the way to make one; LoadNative runs inside the base-call
	/// arguments, before any of this class's own code.
	/// </summary>
	protected TraceHostPlayerPlayerCraft(int carId, bool dontDestroyOnLoad)
		: base(LoadNative(carId, dontDestroyOnLoad).transform, CraftDataManager.Instance().GetData(carId), (int)ECAR_PHYSICS_TYPE.PLAYER)
	{
	}

	public static TraceHostPlayerPlayerCraft CreateObj(int carId, bool dontDestroyOnLoad)
	{
		return new TraceHostPlayerPlayerCraft(carId, dontDestroyOnLoad);
	}

	protected override ControllerBase CreateController()
	{
		return new TraceHostPlayerController(this);
	}
}
