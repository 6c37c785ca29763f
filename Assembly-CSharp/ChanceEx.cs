using System;

[Serializable]
public class ChanceEx
{
	public const int CHANCE_BASE = 1000000;

	/// <summary>
	/// Rolls a chance given in millionths: 250000 hits a quarter of the time, 0 never, 1000000 always.
	/// </summary>
	public static bool HitTarget(int chance)
	{
		return UnityEngine.Random.Range(0, CHANCE_BASE) < chance;
	}
}
