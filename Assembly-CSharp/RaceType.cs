using System;

/// <summary>
/// Kinds of race that a page hands to the race-ready page as a challenge type: the multiplayer
/// race is the ranked one-shot match.
/// </summary>
[Serializable]
public class RaceType
{
	public const int MULTIPLAYER = (int)ChanllengeType.OneShot;
}
