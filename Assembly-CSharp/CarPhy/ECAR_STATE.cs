namespace CarPhy
{
	/// <summary>
	/// How the car sits on the road: gripping, or sliding sideways in a drift.
	/// </summary>
	public enum ECAR_STATE
	{
		GROUND,
		DRIFT_GROUND,
	}
}
