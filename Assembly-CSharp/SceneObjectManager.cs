using System;

/// <summary>
/// Set up once at start-up and told before each scene is torn down. No object of the game is
/// registered with it, so both calls have nothing to hold or release.
/// </summary>
[Serializable]
public class SceneObjectManager : Singleton<SceneObjectManager>
{
	virtual public void Initialize()
	{
	}

	virtual public void Terminate()
	{
	}
}
