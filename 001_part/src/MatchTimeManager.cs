using System;

/// <summary>
/// The clock of the race, which shows the host's time on its lap. While active, the in-race page shows it.
/// </summary>
[Serializable]
public class MatchTimeManager : Singleton<MatchTimeManager>
{
	private const string RACE_PAGE = "UipInRace";
	private bool mActivity;

	public virtual void SetActivity(bool active)
	{
		mActivity = active;
		UiPage page = Singleton<UiManager>.Instance().GetUiPage(RACE_PAGE);
		if ((bool)page)
			page.ShowMatchTime(mActivity);
	}

	public virtual bool IsActivity()
	{
		return mActivity;
	}
}
