using System;
using UnityEngine;

/// <summary>
/// Pauses the game by stopping time (time scale 0), which the main loop reads as paused. Pausing
/// works only while the current game control allows it (SetActivity); Resume undoes only a pause
/// made here.
/// </summary>
[Serializable]
public class PauseManager : Singleton<PauseManager>
{
	private bool mActivity;

	private bool mIsPause;

	virtual public void SetActivity(bool active)
	{
		mActivity = active;
	}

	virtual public void Pause()
	{
		if (!mActivity || mIsPause)
		{
			return;
		}
		mIsPause = true;
		Time.timeScale = 0f;
	}

	virtual public void Resume()
	{
		if (!mIsPause)
		{
			return;
		}
		mIsPause = false;
		Time.timeScale = 1f;
	}
}
