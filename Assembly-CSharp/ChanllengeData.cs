using System;

/// <summary>
/// The race that the race-ready page is about to start: its kind (ChanllengeType), the stage and
/// the map.
/// </summary>
[Serializable]
public class ChanllengeData
{
	public int				mType;
	public CareerChildData	ccd;
	public LevelData		levelData;
}
