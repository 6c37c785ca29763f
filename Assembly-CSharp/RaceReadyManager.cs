using System;

/// <summary>
/// Hands the race chosen on one page to the race-ready page.
/// </summary>
[Serializable]
public class RaceReadyManager : Singleton<RaceReadyManager>
{
	private ChanllengeData mChanllengeData;

	public virtual void SetChanllengeData(ChanllengeData data)
	{
		mChanllengeData = data;
	}

	public virtual ChanllengeData GetChanllengeData()
	{
		return mChanllengeData;
	}
}
