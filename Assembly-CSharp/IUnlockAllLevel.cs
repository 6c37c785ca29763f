/// <summary>
/// Listener of QuickMatchManager: told when every quick-match map was unlocked at once.
/// </summary>
public interface IUnlockAllLevel
{
	void OnUnlockAllLevel();
}
