using System;

/// <summary>
/// A small jet pad: the car that drives in gets one short jet.
/// </summary>
[Serializable]
public class ZOMiniN2OOnce : ZoneObject
{
	public ZOMiniN2OOnce(uint playerId, ZoneObjectTemplate template) : base(playerId, template) {}

	public override void OnEnter()
	{
		base.OnEnter();
		GetCraft().SmallJet();
	}
}
