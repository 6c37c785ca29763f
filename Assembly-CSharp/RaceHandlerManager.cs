using System;
using System.Collections.Generic;

/// <summary>
/// Keeps each player's place in the race from the distance its car has run along the racing line:
/// the lap it is on, the time it has raced, the finish once it has run every lap, and whether it
/// drives the wrong way. The game control that made the race ready hears of each.
/// </summary>
[Serializable]
public class RaceHandlerManager : Singleton<RaceHandlerManager>
{
	// A car this far behind the farthest it has run is going the wrong way.
	private const float REVERSE_DISTANCE = 20.0f;

	private INotifyRaceHander	mNotify;
	private List<Player>		mPlayers = new List<Player>();
	private Dictionary<Player, float> mFarthest = new Dictionary<Player, float>();
	private List<Player>		mReversePlayers = new List<Player>();
	private float				mLapLength;
	private bool				mRunning;

	public virtual void ReadyNewRace(INotifyRaceHander notify)
	{
		mNotify = notify;
		mPlayers.Clear();
		mFarthest.Clear();
		mReversePlayers.Clear();
		mRunning = false;
	}

	/// <summary>
	/// Every player of the race starts on lap 1 with the race's length to run.
	/// </summary>
	public virtual void InitAllPlayerRace()
	{
		mLapLength = Singleton<LevelManager>.Instance().GetCurrentLevel().GetRaceLapLength();
		int totalLap = Singleton<RaceManager>.Instance().GetRace().GetTotalLap();
		Player[] players = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		for (int i = 0; i < players.Length; ++i)
		{
			PlayerRaceInfo info = players[i].GetRaceInfo();
			info.mCurLap = 1;
			info.mCurLapTime = 0;
			info.mRaceLength = totalLap * mLapLength;
			mPlayers.Add(players[i]);
			mFarthest[players[i]] = float.MinValue;
		}
	}

	public virtual void BeginRace()
	{
		mRunning = true;
	}

	public virtual void EndRace()
	{
		mRunning = false;
	}

	public virtual void Update(float deltaTime)
	{
		if (!mRunning)
			return;
		Race race = Singleton<RaceManager>.Instance().GetRace();
		Player[] players = mPlayers.ToArray();
		for (int i = 0; i < players.Length && mRunning; ++i)
		{
			if (players[i].IsEnable() && !players[i].GetRaceInfo().IsFinish())
				UpdatePlayer(players[i], race, deltaTime);
		}
	}

	/// <summary>
	/// Passing the line starts the next lap; passing it after the last lap is the finish, at the
	/// race's time, told as a new lap and then as the finish.
	/// </summary>
	private void UpdatePlayer(Player player, Race race, float deltaTime)
	{
		PlayerRaceInfo info = player.GetRaceInfo();
		info.mCurLapTime += deltaTime;

		int lap = (int)Math.Floor(info.mRunDistance / mLapLength) + 1;
		if (lap > info.mCurLap)
		{
			if (lap > race.GetTotalLap())
				player.SetRaceIsFinished(true, race.GetCurrentTime());
			else
				info.mCurLap = lap;
			mNotify.OnRaceNewLap(player);
			if (info.IsFinish())
			{
				mNotify.OnRaceFinish(player);
				return;
			}
		}

		float farthest = Math.Max(mFarthest[player], info.mRunDistance);
		mFarthest[player] = farthest;
		bool reverse = farthest - info.mRunDistance > REVERSE_DISTANCE;
		if (reverse && !mReversePlayers.Contains(player))
		{
			mReversePlayers.Add(player);
			mNotify.OnRaceShowReverseTip(player);
		}
		else if (!reverse && mReversePlayers.Remove(player))
		{
			mNotify.OnRaceHideReverseTip(player);
		}
	}
}
