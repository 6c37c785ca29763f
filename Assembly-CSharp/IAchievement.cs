/// <summary>
/// Listener of AchievementManager: told when an achievement is finished and when its reward is
/// taken.
/// </summary>
public interface IAchievement
{
	void OnAchieveFinished(uint id);
	void OnAchieveAccepted(uint id);
}
