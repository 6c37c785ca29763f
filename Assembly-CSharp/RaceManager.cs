using System;

/// <summary>
/// The race of the match in play: made ready with its laps before the start, its clock run from
/// BeginRace to EndRace.
/// </summary>
[Serializable]
public class RaceManager : Singleton<RaceManager>
{
	private Race mRace;

	public virtual void ReadyNewRace(int totalLap)
	{
		mRace = new Race(totalLap);
	}

	public virtual Race GetRace()
	{
		return mRace;
	}

	public virtual void BeginRace()
	{
		mRace.Begin();
	}

	public virtual void EndRace()
	{
		mRace.End();
	}

	public virtual void Update(float deltaTime)
	{
		mRace.Update(deltaTime);
	}
}
