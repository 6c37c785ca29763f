using System;

/// <summary>
/// The player at this device.
/// </summary>
[Serializable]
public class HostPlayer : Player
{
	public HostPlayer(int playerId) : base(playerId)
	{
	}

	public override bool IsHost()
	{
		return true;
	}

	/// <summary>
	/// The coins picked up show on the race page as they come.
	/// </summary>
	public override void AddMoney(int money)
	{
		base.AddMoney(money);
		Singleton<UiManager>.Instance().GetUiPage(typeof(UipInRace)).AdditionGoldNumber(money);
	}
}
