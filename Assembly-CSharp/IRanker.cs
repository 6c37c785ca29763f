/// <summary>
/// Listener of PlayerRankerManager: told when the rank info, the top list, the winner list, an
/// upload's result or the SIM code arrives.
/// </summary>
public interface IRanker
{
	void UpdateRankerText(G2C_GetRankInfo info);

	void UpdateRanker(G2C_TopList list);

	void UpdateWinnerList(G2C_WinnerList list);

	void UpdateRankScore(int result);

	void GetIMSI(string str);
}
