using System;

/// <summary>
/// Off the track: the car that drives in is put back on the racing line at once.
/// </summary>
[Serializable]
public class ZOResetImme : ZoneObject
{
	public ZOResetImme(uint playerId, ZoneObjectTemplate template) : base(playerId, template) {}

	public override void OnEnter()
	{
		base.OnEnter();
		new ResetCraftBehave().Start(GetPlayer());
	}
}
