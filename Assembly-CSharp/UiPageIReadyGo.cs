/// <summary>
/// The base of the main menu's pages: the notices only they answer (garage, raid, home page).
/// </summary>
[System.Serializable]
public class UiPageIReadyGo : UiPage
{
	/// <summary>
	/// Every method here has an empty body, so calling one on a page that does not override it
	/// returns without doing anything.
	/// </summary>
	public virtual void CheckAutoShowUI()
	{
	}

	public virtual void DoChanllenge()
	{
	}

	public virtual void OnChangeCarCount(int curValue)
	{
	}

	public virtual void OnUnlockAllLevel()
	{
	}

	public virtual void OnUpgradeCarLevel(int newLevel, int attrId)
	{
	}

	public virtual void ReFlashChest()
	{
	}

	public virtual void ReFlashDriverInfo()
	{
	}

	public virtual void ReFlashGiftList()
	{
	}

	public virtual void ReFlashLogo()
	{
	}

	public virtual void ReFlashRaidTip()
	{
	}

	public virtual void RequestUpgradeCarAttrLevel(int carId, int attrId)
	{
	}

	public virtual void SetupPage(CareerData careerData)
	{
	}

	public virtual void ShowCar(int carId)
	{
	}

	public virtual void ShowCharacter()
	{
	}

	public virtual void ShowFreeMode()
	{
	}

	/// <summary>
	/// Two overloads: overriding one does not override the other, so a page can answer calls with
	/// and without a message differently.
	/// </summary>
	public virtual void ShowGarage()
	{
	}

	public virtual void ShowGarage(string msg)
	{
	}

	public virtual void ShowRaid()
	{
	}

	public virtual void ShowStations()
	{
	}

	public virtual void UpdateSideButton(UiButton button)
	{
	}
}
