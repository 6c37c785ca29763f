using System;

/// <summary>
/// Off the track by touch: the car is put back on the racing line on entering and again in every
/// frame it still touches the zone.
/// </summary>
[Serializable]
public class ZOResetImmeTouch : ZoneObject
{
	public ZOResetImmeTouch(uint playerId, ZoneObjectTemplate template) : base(playerId, template) {}

	public override bool IsTriggerEffectAutoDelete()
	{
		return false;
	}

	public override void OnEnter()
	{
		base.OnEnter();
		new ResetCraftBehave().Start(GetPlayer());
	}

	public override void Update(float deltaTime)
	{
		new ResetCraftBehave().Start(GetPlayer());
	}
}
