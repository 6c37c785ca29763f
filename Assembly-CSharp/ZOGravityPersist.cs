using System;
using UnityEngine;

/// <summary>
/// A gravity well: while the car is in it, each frame pushes it once with the world's gravity.
/// </summary>
[Serializable]
public class ZOGravityPersist : ZoneObject
{
	public ZOGravityPersist(uint playerId, ZoneObjectTemplate template) : base(playerId, template) {}

	public override bool IsTriggerEffectAutoDelete()
	{
		return false;
	}

	public override void Update(float deltaTime)
	{
		GetCraft().SetOnceOnlyForce(Physics.gravity);
	}
}
