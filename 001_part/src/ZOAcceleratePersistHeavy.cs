using System;

/// <summary>
/// The strong boost lane: like ZOAcceleratePersist, but what it renews is the car's full nitro
/// boost, which lasts the car's own boost time, instead of the shorter scene boost.
/// </summary>
[Serializable]
public class ZOAcceleratePersistHeavy : ZoneObject
{
	public ZOAcceleratePersistHeavy(uint playerId, ZoneObjectTemplate template) : base(playerId, template) {}

	public override bool IsTriggerEffectAutoDelete()
	{
		return false;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		Update(0);
	}

	public override void Update(float deltaTime)
	{
		CraftBase craft = GetCraft();
		if (craft.GetCarAi().IsStarted() && !craft.GetCarAi().IsSpeedUp())
			craft.GetCarAi().SpeedUp();
	}
}
