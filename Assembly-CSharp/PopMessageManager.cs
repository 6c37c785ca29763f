using System;

/// <summary>
/// Pops the gift bag offers when the home page shows: the spring bag once after the first run while
/// it is on sale, otherwise the high car bag once a session while it is on sale. Under them, after
/// the first run, the game host's notice once a session when its switch is on.
/// </summary>
[Serializable]
public class PopMessageManager : Singleton<PopMessageManager>
{
	public virtual void PopGiftBag()
	{
		PlayerInfoManager info = PlayerInfoManager.Instance();
		if (!info.GetIsFirstInGame() && GamePusherManager.Instance().IsAutoShow())
			GamePusherManager.Instance().ShowPushUnit();
		if (!info.IsShowSB() && !info.GetIsFirstInGame() && info.IsSpringBag())
		{
			info.ShowSBInGarage();
			return;
		}
		if (!info.GetIsFirstInGame() && info.IsRemindCar() && info.IsHighCarBag())
			info.RemindCar();
	}
}
