using System;

/// <summary>
/// The small map of the race. While active, the in-race page shows it.
/// </summary>
[Serializable]
public class SmallMapManager : Singleton<SmallMapManager>
{
	private const string RACE_PAGE = "UipInRace";

	public virtual void SetActivity(bool active)
	{
		UiPage page = Singleton<UiManager>.Instance().GetUiPage(RACE_PAGE);
		if ((bool)page)
			page.ShowSmallMap(active);
	}
}
