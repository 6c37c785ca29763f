/// <summary>
/// The online notices to pages (ranks, winners, raid), apart because they carry the server's
/// messages.
/// </summary>
public partial class UiPage
{
	public virtual void UpdateRanker(G2C_TopList list)
	{
	}

	public virtual void UpdateRanker(G2C_WinnerList list)
	{
	}

	public virtual void UpdateRankerText(G2C_GetRankInfo info)
	{
	}

	public virtual void UpdateWinnerList(G2C_WinnerList list)
	{
	}

	public virtual void UpdateRaidState(G2C_GetRaidInfo info, uint msgCode)
	{
	}
}
