using System;

/// <summary>
/// The prop column of the race: the picked-up prop and the prop buttons.
/// </summary>
[Serializable]
public class ItemColumnManager : InRacePanelManager<ItemColumnManager>
{
	protected override void Show(UiPage page, bool show)
	{
		page.ShowItemBox(show);
	}
}
