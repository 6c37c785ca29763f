/// <summary>
/// The race's notices to pages about its players, apart because they carry the race's Player.
/// </summary>
public partial class UiPage
{
	public virtual void RegisterRacePlayer(Player player)
	{
	}

	public virtual void UnregisterRacePlayer(Player player)
	{
	}
}
