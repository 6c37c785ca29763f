using System;

/// <summary>
/// The channel's switches for this build, which GetGoods asks the game host for at the start
/// (message 5008): whether the rank match is open, the service code shown on the About page, and
/// the purchase points ordered without the confirmation page. Until the host answers, or when it
/// cannot be reached, the rank match is closed and every purchase asks for confirmation.
/// </summary>
[Serializable]
public class CheatManager : Singleton<CheatManager>
{
	public const int MSG_CLIENT_SWITCH = (int)C2G.GET_CLIENT_SWITCH;

	private G2C_GetClientSwitch mSwitch;

	virtual public void GetGoods()
	{
		ConnectToDo connectToDo = new ConnectToDo();
		connectToDo.mToDo = delegate
		{
			if (G.GameClient_GS != null)
			{
				G.GameClient_GS.SendData(MSG_CLIENT_SWITCH, new C2G_GetClientSwitch());
			}
		};
		// Asked behind the first page, with no loading dialog; unanswered, the switches stay off.
		LoginManager.Instance().ConnectServer(connectToDo, false);
	}

	virtual public void ReceiveClientSwitch(G2C_GetClientSwitch info)
	{
		Singleton<NetworkManager>.Instance().EndClient();
		mSwitch = info;
	}

	virtual public bool IsNoConfirm(int purchaseId)
	{
		return mSwitch != null && Array.IndexOf(mSwitch.GetNoConfirmList(), purchaseId) >= 0;
	}

	virtual public bool OpenRankMatch()
	{
		return mSwitch != null && mSwitch.IsOpenRankMatch();
	}

	virtual public string GetSMString()
	{
		return mSwitch == null ? string.Empty : mSwitch.GetSMString();
	}
}
