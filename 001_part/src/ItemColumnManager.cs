using System;

/// <summary>
/// The prop column of the race: the picked-up prop and the prop buttons. While active, the in-race page shows it.
/// </summary>
[Serializable]
public class ItemColumnManager : Singleton<ItemColumnManager>
{
	private const string RACE_PAGE = "UipInRace";

	public virtual void SetActivity(bool active)
	{
		UiPage page = Singleton<UiManager>.Instance().GetUiPage(RACE_PAGE);
		if ((bool)page)
			page.ShowItemBox(active);
	}
}
