using System;

/// <summary>
/// A boost strip: the car that drives in gets one scene boost.
/// </summary>
[Serializable]
public class ZOAccelerateOnce : ZoneObject
{
	public ZOAccelerateOnce(uint playerId, ZoneObjectTemplate template) : base(playerId, template) {}

	public override void OnEnter()
	{
		base.OnEnter();
		GetCraft().SceneSpeedUp();
	}
}
