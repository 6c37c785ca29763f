/// <summary>
/// What the race tells the game control about each player: a new lap, the finish, driving the
/// wrong way and back, and a car put back on its checkpoint.
/// </summary>
public interface INotifyRaceHander
{
	void OnRaceNewLap(Player player);
	void OnRaceFinish(Player player);
	void OnRaceShowReverseTip(Player player);
	void OnRaceHideReverseTip(Player player);
	void OnRaceResetCheckpoint(Player player);
}
