using System;
using System.Collections.Generic;

/// <summary>
/// Drives the first-run tutorial: holds the current step (ETutorialStep), tells the registered
/// pages each time it moves on, and reaches the mask page that dims the screen around the control
/// the player is to press. The mask page belongs to the loaded scene, so it is dropped when the
/// scene goes and looked up again in the next one.
/// </summary>
[Serializable]
public class TutorialMaskManager : Singleton<TutorialMaskManager>
{
	/// <summary>
	/// The steps that the race result page shows after the tutorial race.
	/// </summary>
	public enum ETutorialShowState
	{
		TSS_NON = 0,
		TSS_WIN = (int)ETutorialStep.StepCareerTalk,
		TSS_WIN_CLICK_MENU = (int)ETutorialStep.StepCareerGoOn,
	}

	/// <summary>
	/// The steps that the rank result page leaves the tutorial race at.
	/// </summary>
	public class TutorialStep
	{
		public const int STEP_9 = (int)ETutorialStep.StepFirstRaceShield;
		public const int STEP_10 = (int)ETutorialStep.StepFirstRaceExitTalk;
	}

	private int mCurrStep;

	private UipTutorialMask mUipTutorialMask;

	private List<ITutorial> mNotifyList;

	private List<ITutorial> mPendingDelList;

	private bool mLockNotify;

	public TutorialMaskManager()
	{
		mNotifyList = new List<ITutorial>();
		mPendingDelList = new List<ITutorial>();
	}

	public virtual int GetCurrStep()
	{
		return mCurrStep;
	}

	/// <summary>
	/// Moves to the step and tells every registered page.
	/// </summary>
	public virtual void GoOnTutorial(int step)
	{
		mCurrStep = step;
		mLockNotify = true;
		for (int i = 0; i < mNotifyList.Count; i++)
			mNotifyList[i].OnTutorialAction(step);
		mLockNotify = false;
		for (int i = 0; i < mPendingDelList.Count; i++)
			mNotifyList.Remove(mPendingDelList[i]);
		mPendingDelList.Clear();
	}

	public virtual void RegisterNotify(ITutorial notify)
	{
		if (!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);
	}

	public virtual void UnRegisterNotify(ITutorial notify)
	{
		// A page leaving while the pages are told waits for the end of the loop.
		if (!mLockNotify)
			mNotifyList.Remove(notify);
		else if (!mPendingDelList.Contains(notify))
			mPendingDelList.Add(notify);
	}

	public virtual UipTutorialMask GetUipTutorialMask()
	{
		if (!mUipTutorialMask)
			mUipTutorialMask = Singleton<UiManager>.Instance().GetUiPage(typeof(UipTutorialMask)) as UipTutorialMask;
		return mUipTutorialMask;
	}

	/// <summary>
	/// The scene is going: its pages go with it.
	/// </summary>
	public virtual void ClearTutorialMask()
	{
		mUipTutorialMask = null;
		mNotifyList.Clear();
		mPendingDelList.Clear();
	}

	/// <summary>
	/// A scene was loaded: the mask page is looked up in it, hidden and empty.
	/// </summary>
	public virtual void RenewTutorialMask()
	{
		mUipTutorialMask = null;
		if (GetUipTutorialMask())
		{
			mUipTutorialMask.ClearGuestControl();
			mUipTutorialMask.Hide();
		}
	}
}
