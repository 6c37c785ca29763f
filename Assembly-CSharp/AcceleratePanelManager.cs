using System;

/// <summary>
/// The speed panel of the race, which follows the host's speed.
/// </summary>
[Serializable]
public class AcceleratePanelManager : InRacePanelManager<AcceleratePanelManager>
{
	protected override void Show(UiPage page, bool show)
	{
		page.ShowAcceleratePanel(show);
	}
}
