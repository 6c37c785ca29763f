using System;
using System.Collections.Generic;

/// <summary>
/// The places in the current race: players who crossed the line come first in the order they
/// finished, then the others by the distance they have run. Players removed from the race (an
/// eliminated car) and disabled ones take no place. While active, the in-race page shows the
/// host's place; once SetActivity(false) ends the race, the places stay as they were then.
/// </summary>
[Serializable]
public class PlayerRankManager : Singleton<PlayerRankManager>
{
	private const string RANK_PAGE = "UipInRace";
	private List<Player> mFinishList = new List<Player>();
	private List<Player> mRemovedList = new List<Player>();
	private bool mActivity;
	private List<Player> mEndList;

	public PlayerRankManager()
	{
	}

	public virtual void ReadyNewRace()
	{
		mFinishList.Clear();
		mRemovedList.Clear();
	}

	public virtual void AddFinishPlayer(Player player)
	{
		if (!mFinishList.Contains(player))
			mFinishList.Add(player);
	}

	public virtual void RemovePlayer(Player player)
	{
		if (!mRemovedList.Contains(player))
			mRemovedList.Add(player);
	}

	public virtual List<Player> GetRankEnablePlayerList()
	{
		if (mEndList != null)
			return new List<Player>(mEndList);
		List<Player> running = new List<Player>();
		List<Player> ranked = new List<Player>();
		Player[] players = Singleton<PlayerManager>.Instance().GetAllPlayerArray();
		for (int i = 0; i < players.Length; ++i)
		{
			if (players[i].IsEnable() && !mRemovedList.Contains(players[i]) && !mFinishList.Contains(players[i]))
				running.Add(players[i]);
		}
		// Stable: equal distances keep the order the players were created in.
		running.Sort(delegate(Player a, Player b)
		{
			int order = b.GetRaceInfo().mRunDistance.CompareTo(a.GetRaceInfo().mRunDistance);
			return order != 0 ? order : a.GetPlayerId().CompareTo(b.GetPlayerId());
		});
		for (int i = 0; i < mFinishList.Count; ++i)
		{
			if (mFinishList[i].IsEnable() && !mRemovedList.Contains(mFinishList[i]))
				ranked.Add(mFinishList[i]);
		}
		ranked.AddRange(running);
		return ranked;
	}

	/// <summary>
	/// The host's place from 1, or 0 when there is no host in the race.
	/// </summary>
	public virtual int GetHostPlayerRank()
	{
		return GetRankEnablePlayerList().IndexOf(Singleton<PlayerManager>.Instance().GetHostPlayer()) + 1;
	}

	public virtual void UpdateRankUI()
	{
		if (!mActivity)
			return;
		UiPage page = Singleton<UiManager>.Instance().GetUiPage(RANK_PAGE);
		if (page)
			page.UpdateRank(GetHostPlayerRank(), GetRankEnablePlayerList().Count);
	}

	public virtual void UpdateUIShow()
	{
		UiPage page = Singleton<UiManager>.Instance().GetUiPage(RANK_PAGE);
		if (page)
			page.ShowRank(mActivity);
	}

	public virtual void SetActivity(bool active)
	{
		mActivity = active;
		mEndList = active ? null : GetRankEnablePlayerList();
		UpdateUIShow();
	}
}
