/// <summary>
/// What kind of race a ChanllengeData starts: a career stage, a quick match, a rank match or a
/// gold (raid) match.
/// </summary>
public enum ChanllengeType
{
	Career = 0,
	Quick = 1,
	OneShot = 2,
	SkyBoard = 3,
}
