using System;

/// <summary>
/// Which kind of play the game is in: the logo (None), the standalone menu and races, or online.
/// </summary>
[Serializable]
public class GameModeManager : Singleton<GameModeManager>
{
	private EGameMode mMode = EGameMode.None;

	virtual public void ChangeMode(EGameMode mode)
	{
		mMode = mode;
	}
}
