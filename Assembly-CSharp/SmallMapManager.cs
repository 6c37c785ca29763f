using System;

/// <summary>
/// The small map of the race.
/// </summary>
[Serializable]
public class SmallMapManager : InRacePanelManager<SmallMapManager>
{
	protected override void Show(UiPage page, bool show)
	{
		page.ShowSmallMap(show);
	}
}
