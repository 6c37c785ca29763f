using System;
using System.Collections.Generic;

/// <summary>
/// The racers of the current race: the host and the computer players, each with an id, updated
/// each frame and removed together when the race is torn down.
/// </summary>
[Serializable]
public class PlayerManager : Singleton<PlayerManager>
{
	private List<Player> mPlayers = new List<Player>();
	private HostPlayer mHostPlayer;
	private int mNextPlayerId = 1;

	public PlayerManager()
	{
	}

	public virtual HostPlayer CreateHostPlayer()
	{
		mHostPlayer = new HostPlayer(mNextPlayerId++);
		mPlayers.Add(mHostPlayer);
		return mHostPlayer;
	}

	public virtual AiPlayer CreateAiPlayer()
	{
		AiPlayer player = new AiPlayer(mNextPlayerId++);
		mPlayers.Add(player);
		return player;
	}

	public virtual HostPlayer GetHostPlayer()
	{
		return mHostPlayer;
	}

	public virtual Player GetPlayer(int playerId)
	{
		return mPlayers.Find(delegate(Player player) { return player.GetPlayerId() == playerId; });
	}

	public virtual Player[] GetAllPlayerArray()
	{
		return mPlayers.ToArray();
	}

	public virtual Player[] GetEnablePlayerList()
	{
		return mPlayers.FindAll(delegate(Player player) { return player.IsEnable(); }).ToArray();
	}

	/// <summary>
	/// Calls the action for each player in turn until it returns false.
	/// </summary>
	public virtual void ForeachPlayerDo(Func<Player, bool> action)
	{
		Player[] players = mPlayers.ToArray();
		for (int i = 0; i < players.Length; ++i)
		{
			if (!action(players[i]))
				break;
		}
	}

	public virtual void ReadyNewRace()
	{
		for (int i = 0; i < mPlayers.Count; ++i)
			mPlayers[i].ReadyNewRace();
	}

	public virtual void Update(float deltaTime)
	{
		for (int i = 0; i < mPlayers.Count; ++i)
			mPlayers[i].Update(deltaTime);
	}

	public virtual void DeleteAllPlayer()
	{
		for (int i = 0; i < mPlayers.Count; ++i)
			mPlayers[i].Destroy();
		mPlayers.Clear();
		mHostPlayer = null;
		mNextPlayerId = 1;
	}
}
