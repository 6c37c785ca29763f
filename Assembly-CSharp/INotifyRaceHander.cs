/// <summary>
/// What the race tells the game control about each player: a new lap, the finish, and driving
/// the wrong way and back.
/// </summary>
public interface INotifyRaceHander
{
	void OnRaceNewLap(Player player);
	void OnRaceFinish(Player player);
	void OnRaceShowReverseTip(Player player);
	void OnRaceHideReverseTip(Player player);
}
