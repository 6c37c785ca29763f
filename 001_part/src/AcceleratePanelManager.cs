using System;

/// <summary>
/// The speed panel of the race, which follows the host's speed. While active, the in-race page shows it.
/// </summary>
[Serializable]
public class AcceleratePanelManager : Singleton<AcceleratePanelManager>
{
	private const string RACE_PAGE = "UipInRace";
	private bool mActivity;

	public virtual void SetActivity(bool active)
	{
		mActivity = active;
		UiPage page = Singleton<UiManager>.Instance().GetUiPage(RACE_PAGE);
		if ((bool)page)
			page.ShowAcceleratePanel(mActivity);
	}

	public virtual bool IsActivity()
	{
		return mActivity;
	}
}
