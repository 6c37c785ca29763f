using System;

/// <summary>
/// The player at this device.
/// </summary>
[Serializable]
public class HostPlayer : Player
{
	public HostPlayer(int playerId) : base(playerId)
	{
	}

	public override bool IsHost()
	{
		return true;
	}
}
