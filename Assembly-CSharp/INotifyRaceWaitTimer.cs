/// <summary>
/// A RaceWaitTimer's owner hears when its wait is over, with the number it was begun with.
/// </summary>
public interface INotifyRaceWaitTimer
{
	void OnRaceWaitTimer(int userData);
}
