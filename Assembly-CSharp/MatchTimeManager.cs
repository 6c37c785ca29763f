using System;

/// <summary>
/// The clock of the race, which shows the host's time on its lap.
/// </summary>
[Serializable]
public class MatchTimeManager : InRacePanelManager<MatchTimeManager>
{
	protected override void Show(UiPage page, bool show)
	{
		page.ShowMatchTime(show);
	}
}
