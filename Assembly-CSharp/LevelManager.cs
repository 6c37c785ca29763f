using System;

/// <summary>
/// The race map in play: LoadSPLevel makes it from the level list and its track, the way the race
/// runs on it (forward or backward) and its music; UnLoadLevel lets it go.
/// </summary>
[Serializable]
public class LevelManager : Singleton<LevelManager>
{
	private Level mCurrentLevel;

	public virtual void LoadSPLevel(int levelId, bool isForward)
	{
		mCurrentLevel = new Level(Singleton<LevelDataManager>.Instance().GetData(levelId), isForward);
	}

	public virtual void UnLoadLevel()
	{
		mCurrentLevel = null;
	}

	public virtual Level GetCurrentLevel()
	{
		return mCurrentLevel;
	}

	/// <summary>
	/// With no level loaded the race counts as forward.
	/// </summary>
	public virtual bool IsForward()
	{
		return mCurrentLevel == null || mCurrentLevel.IsForward();
	}

	public virtual void PlayCurLevelMusic()
	{
		Singleton<BgMusicPlayerManager>.Instance().Play(mCurrentLevel.GetMusic());
	}

	public virtual void PlayBossLevelMusic()
	{
		Singleton<BgMusicPlayerManager>.Instance().Play(ESndBgMusic.Boss);
	}
}
