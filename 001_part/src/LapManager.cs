using System;

/// <summary>
/// The lap counter of the race. While active, the in-race page shows it.
/// </summary>
[Serializable]
public class LapManager : Singleton<LapManager>
{
	private const string RACE_PAGE = "UipInRace";

	public virtual void SetActivity(bool active)
	{
		UiPage page = Singleton<UiManager>.Instance().GetUiPage(RACE_PAGE);
		if ((bool)page)
			page.ShowLap(active);
	}
}
