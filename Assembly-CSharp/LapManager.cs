using System;

/// <summary>
/// The lap counter of the race.
/// </summary>
[Serializable]
public class LapManager : InRacePanelManager<LapManager>
{
	protected override void Show(UiPage page, bool show)
	{
		page.ShowLap(show);
	}
}
