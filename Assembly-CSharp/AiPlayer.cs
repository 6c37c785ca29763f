using System;

/// <summary>
/// A computer racer.
/// </summary>
[Serializable]
public class AiPlayer : Player
{
	public AiPlayer(int playerId) : base(playerId)
	{
	}
}
