using System;
using System.Reflection;
using System.Threading;
using GameServerStandIn;
using Xunit;

/// <summary>
/// The online client's login against the server stand-in, started on the port of the client's
/// setting (config/Server/Server.csv) as the host starts it. The replies come in on the sockets'
/// threads and reach the game in NetworkManager.Update, which the tests call as the frame loop does.
/// </summary>
public class OnlineTests : IDisposable
{
	private readonly string mDataPath;

	private readonly GameServer mServer = new GameServer();

	private bool mStarted;

	public OnlineTests()
	{
		mDataPath = TestGame.Begin();
		NetworkManager.SetGSAddr(string.Empty);
	}

	public void Dispose()
	{
		Singleton<NetworkManager>.Instance().CloseAllSocket();
		NetworkManager.SetGSAddr(string.Empty);
		if (mStarted)
		{
			mServer.Stop();
		}
		TestGame.End(mDataPath);
	}

	private static void Pump(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++)
		{
			Singleton<NetworkManager>.Instance().Update(1f / 60);
			Thread.Sleep(2);
		}
	}

	private static ConnectToDo Track(bool[] ran)
	{
		ConnectToDo connectToDo = new ConnectToDo();
		connectToDo.mToDo = delegate { ran[0] = true; };
		connectToDo.mFailToDo = delegate { ran[1] = true; };
		return connectToDo;
	}

	[Fact]
	public void Login_AsksTheDirectoryHost_ThenConnectsToTheGameHostItNames()
	{
		mServer.Start(IPManager.Instance().GetDirHostPort());
		mStarted = true;
		bool[] ran = new bool[2];

		LoginManager.Instance().ConnectServer(Track(ran));
		Pump(() => ran[0] || ran[1]);

		Assert.True(ran[0]);
		Assert.Equal("127.0.0.1:" + mServer.GameHostPort, GetGSAddr());
		Assert.NotNull(G.GameClient_GS);
		Pump(() => mServer.Players.ContainsKey(SysInfo.GetDeviceId()));
		Assert.True(mServer.Players.ContainsKey(SysInfo.GetDeviceId()));
	}

	[Fact]
	public void ConnectServer_WithNoServerListening_RunsTheFailAction()
	{
		bool[] ran = new bool[2];

		LoginManager.Instance().ConnectServer(Track(ran));
		Pump(() => ran[0] || ran[1]);

		Assert.True(ran[1]);
		Assert.False(ran[0]);
		Assert.False(NetworkManager.IsVaildAddr());
		Assert.Null(G.GameClient_GS);
	}

	private static string GetGSAddr()
	{
		return (string)typeof(NetworkManager).GetField("mGSAddr", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}
}
