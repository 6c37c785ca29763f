using System;

/// <summary>
/// What a player did in a rank race, kept by the player (Player.GetRecorder) and handed to
/// PlayerRankerManager with the race's score. Nothing reads it back.
/// </summary>
[Serializable]
public class PlayerActionRecorder
{
}
