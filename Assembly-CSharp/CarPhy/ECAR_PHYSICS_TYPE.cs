namespace CarPhy
{
	/// <summary>
	/// Which physics a craft gets: PLAYER is driven by its controller's input, LOCAL_MULTIPLAYER by
	/// the track-following AI.
	/// </summary>
	public enum ECAR_PHYSICS_TYPE
	{
		PLAYER,
		LOCAL_MULTIPLAYER,
	}
}
