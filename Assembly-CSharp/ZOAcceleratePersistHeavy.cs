using System;

/// <summary>
/// The strong boost lane: like ZOAcceleratePersist, but what it renews is the car's full nitro
/// boost, which lasts the car's own boost time, instead of the shorter scene boost, and only once
/// the car has started.
/// </summary>
[Serializable]
public class ZOAcceleratePersistHeavy : ZOAcceleratePersist
{
	public ZOAcceleratePersistHeavy(uint playerId, ZoneObjectTemplate template) : base(playerId, template) {}

	protected override void Renew(CraftBase craft)
	{
		if (craft.GetCarAi().IsStarted())
			craft.GetCarAi().SpeedUp();
	}
}
