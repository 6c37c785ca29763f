using System;

/// <summary>
/// The client side of the game's server. A request first needs the game host's address, which the
/// directory host (IPManager's address) names after checking the client's version; then a
/// connection to the game host, G.GameClient_GS, on which the ConnectToDo's mToDo sends the request.
/// The "thief" client is a second connection to the game host with its own ConnectToDo. The sockets
/// run off the main thread; Update, called each frame, hands what they brought to the game.
/// </summary>
[Serializable]
public class NetworkManager : Singleton<NetworkManager>
{
	public const int MSG_SERVER_INFO = 1001;

	public const int MSG_LOGIN = 1002;

	/// <summary>
	/// The game host's address, "ip:port", as the directory host named it.
	/// </summary>
	static private string mGSAddr = string.Empty;

	private GameClient mDirClient;

	private OnlineGameClient mGSClient;

	private OnlineGameClient mThiefClient;

	private bool mThiefConnected;

	private ConnectToDo mConnectToDo;

	private ConnectToDo mThiefConnectToDo;

	static public bool IsVaildAddr()
	{
		string ip;
		int port;
		return ParseAddr(mGSAddr, out ip, out port);
	}

	static public void SetGSAddr(string addr)
	{
		mGSAddr = addr;
	}

	virtual public void SetConnectToDo(ConnectToDo connectToDo)
	{
		mConnectToDo = connectToDo;
	}

	virtual public void SetThiefConnectToDo(ConnectToDo connectToDo)
	{
		mThiefConnectToDo = connectToDo;
	}

	/// <summary>
	/// Asks the directory host for the game host's address; its answer serves every connect that
	/// waits for it, so a question already out is not asked again.
	/// </summary>
	virtual public void ConnectWebDirHost()
	{
		if (mDirClient != null)
		{
			return;
		}
		mDirClient = new GameClient();
		mDirClient.Connect(IPManager.Instance().GetDirHostIP(), IPManager.Instance().GetDirHostPort());
	}

	/// <summary>
	/// Opens a new session with the game host, ending the one before.
	/// </summary>
	virtual public void ConnectWebGameHost()
	{
		EndClient();
		mGSClient = ConnectGameHost();
	}

	virtual public void ConnectThief()
	{
		if (mThiefClient != null)
		{
			mThiefClient.Close();
		}
		mThiefConnected = false;
		mThiefClient = ConnectGameHost();
	}

	/// <summary>
	/// The thief client once it is connected, else null.
	/// </summary>
	virtual public OnlineGameClient GetThiefClient()
	{
		return mThiefConnected ? mThiefClient : null;
	}

	virtual public void EndClient()
	{
		if (mGSClient != null)
		{
			mGSClient.Close();
		}
		mGSClient = null;
		G.GameClient_GS = null;
	}

	virtual public void CloseAllSocket()
	{
		EndClient();
		if (mDirClient != null)
		{
			mDirClient.Close();
		}
		mDirClient = null;
		if (mThiefClient != null)
		{
			mThiefClient.Close();
		}
		mThiefClient = null;
		mThiefConnected = false;
	}

	/// <summary>
	/// Nothing that waits for a connection runs once the game is closing.
	/// </summary>
	virtual public void OnApplicationQuit()
	{
		mConnectToDo = null;
		mThiefConnectToDo = null;
	}

	virtual public void Update(float deltaTime)
	{
		UpdateDirHost();
		UpdateGameHost(mGSClient, false);
		UpdateGameHost(mThiefClient, true);
	}

	private void UpdateDirHost()
	{
		GameClient client = mDirClient;
		GameClient.NetEvent e;
		while (client != null && (e = client.Poll()) != null)
		{
			if (e.mType == GameClient.EVENT_CONNECTED)
			{
				C2G_GetServerInfo ask = new C2G_GetServerInfo();
				ask.mVersion = VersionManager.Instance().GetVersion();
				ask.mPlatformId = VersionManager.Instance().GetPlatformId();
				client.SendData(MSG_SERVER_INFO, ask);
				continue;
			}
			mDirClient = null;
			client.Close();
			if (e.mType == GameClient.EVENT_MESSAGE && e.mMsgId == MSG_SERVER_INFO)
			{
				G2C_ServerInfo info = new G2C_ServerInfo();
				info.Read(e.mReader);
				OnServerInfo(info, e.mCode);
			}
			else
			{
				// Refused, or the host hung up before answering.
				SystemCaller.Instance().CancelLoadingDialog();
				RunToDo(false, false);
				RunToDo(true, false);
			}
		}
	}

	/// <summary>
	/// Code 1: the version is accepted and each waiting connect goes to the game host named;
	/// otherwise LoginManager offers the update that the info asks for.
	/// </summary>
	private void OnServerInfo(G2C_ServerInfo info, uint msgCode)
	{
		if (msgCode == 1)
		{
			SetGSAddr(info.GetServerInfo());
			if (mConnectToDo != null)
			{
				ConnectWebGameHost();
			}
			if (mThiefConnectToDo != null)
			{
				ConnectThief();
			}
		}
		else
		{
			LoginManager.Instance().VersionNotMatch(info);
		}
	}

	private void UpdateGameHost(OnlineGameClient client, bool thief)
	{
		GameClient.NetEvent e;
		while (client != null && (e = client.Poll()) != null)
		{
			if (e.mType == GameClient.EVENT_CONNECTED)
			{
				C2G_Login login = new C2G_Login();
				login.mDeviceId = SysInfo.GetDeviceId();
				client.SendData(MSG_LOGIN, login);
				if (thief)
				{
					mThiefConnected = true;
				}
				else
				{
					G.GameClient_GS = client;
				}
				RunToDo(thief, true);
			}
			else if (e.mType == GameClient.EVENT_MESSAGE)
			{
				client.OnReceive(e.mMsgId, e.mCode, e.mReader);
			}
			else
			{
				bool connected = thief ? mThiefConnected : G.GameClient_GS == client;
				client.Close();
				if (thief)
				{
					mThiefClient = null;
					mThiefConnected = false;
				}
				else
				{
					mGSClient = null;
					G.GameClient_GS = null;
				}
				if (!connected)
				{
					// The game host named is gone: the next connect asks the directory host again.
					SetGSAddr(string.Empty);
					SystemCaller.Instance().CancelLoadingDialog();
					RunToDo(thief, false);
				}
			}
		}
	}

	private void RunToDo(bool thief, bool connected)
	{
		ConnectToDo connectToDo = thief ? mThiefConnectToDo : mConnectToDo;
		if (thief)
		{
			mThiefConnectToDo = null;
		}
		else
		{
			mConnectToDo = null;
		}
		if (connectToDo == null)
		{
			return;
		}
		if (connected && connectToDo.mToDo != null)
		{
			connectToDo.mToDo();
		}
		else if (!connected && connectToDo.mFailToDo != null)
		{
			connectToDo.mFailToDo();
		}
	}

	static private bool ParseAddr(string addr, out string ip, out int port)
	{
		ip = null;
		port = 0;
		if (string.IsNullOrEmpty(addr) || addr.LastIndexOf(':') <= 0)
		{
			return false;
		}
		ip = addr.Substring(0, addr.LastIndexOf(':'));
		return int.TryParse(addr.Substring(addr.LastIndexOf(':') + 1), out port) && port > 0 && port < 65536;
	}

	private OnlineGameClient ConnectGameHost()
	{
		string ip;
		int port;
		ParseAddr(mGSAddr, out ip, out port);
		OnlineGameClient client = new OnlineGameClient();
		client.Connect(ip, port);
		return client;
	}
}
