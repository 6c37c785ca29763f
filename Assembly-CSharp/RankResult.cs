using System;

/// <summary>
/// The last top list that PlayerRankerManager received and when (Time.realtimeSinceStartup).
/// </summary>
[Serializable]
public class RankResult
{
	public G2C_TopList list;

	public float getTime;
}
