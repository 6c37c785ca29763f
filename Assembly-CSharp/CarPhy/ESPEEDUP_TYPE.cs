namespace CarPhy
{
	/// <summary>
	/// The three boosts: the N2O prop, an accelerate pad on the track, and the small jet a ghost car
	/// gets when it touches something.
	/// </summary>
	public enum ESPEEDUP_TYPE
	{
		NORMAL,
		SCENE,
		JET,
	}
}
