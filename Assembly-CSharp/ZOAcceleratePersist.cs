using System;

/// <summary>
/// A boost lane: while the car is in it, a new scene boost starts whenever the last one has run
/// out. Once the car leaves, its boost runs out and is not renewed.
/// </summary>
[Serializable]
public class ZOAcceleratePersist : ZoneObject
{
	public ZOAcceleratePersist(uint playerId, ZoneObjectTemplate template) : base(playerId, template) {}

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
		if (!craft.GetCarAi().IsSpeedUp())
			Renew(craft);
	}

	/// <summary>
	/// Starts the boost anew once the last has run out.
	/// </summary>
	protected virtual void Renew(CraftBase craft)
	{
		craft.SceneSpeedUp();
	}
}
