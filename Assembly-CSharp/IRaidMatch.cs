/// <summary>
/// Listener of RaidManager: told when the raid's state arrives (msgCode 1 counting down, 1007 open,
/// 1008 allowed to start, 1009 already run) and when the countdown to the raid ends.
/// </summary>
public interface IRaidMatch
{
	void UpdateRaidState(G2C_GetRaidInfo info, uint msgCode);

	void OnCountDownFinished();
}
