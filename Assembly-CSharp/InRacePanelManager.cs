using System;

/// <summary>
/// A part of the in-race page that the game control switches (SetActivity): while active, the page
/// shows it. Each part is a manager of its own (AcceleratePanelManager, MatchTimeManager, LapManager,
/// SmallMapManager, ItemColumnManager) that names what the page shows.
/// </summary>
[Serializable]
public class InRacePanelManager<T> : Singleton<T> where T : class, new()
{
	private const string RACE_PAGE = "UipInRace";
	private bool mActivity;

	public virtual void SetActivity(bool active)
	{
		mActivity = active;
		UiPage page = Singleton<UiManager>.Instance().GetUiPage(RACE_PAGE);
		if (page)
			Show(page, mActivity);
	}

	public virtual bool IsActivity()
	{
		return mActivity;
	}

	protected virtual void Show(UiPage page, bool show)
	{
	}
}
