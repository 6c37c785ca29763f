using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The online part against the server stand-in, started on a free loopback port for each test.
/// The replies come in on the sockets' threads and reach the game in NetworkManager.Update, which
/// the tests call as the frame loop does.
/// </summary>
public partial class OnlineTests : IDisposable
{
	private readonly string mDataPath;

	private readonly GameServer mServer = new GameServer();

	private bool mStarted;

	public OnlineTests()
	{
		mDataPath = Path.Combine(Path.GetTempPath(), "OnlineTests_" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", mDataPath);
		EngineHost.Reset();
		NetworkManager.SetGSAddr(string.Empty);
		ResetSingleton<RaidManager>();
		ResetManagers();
	}

	/// <summary>
	/// The rank match's and the chest's managers, in OnlineTests.Ranks.cs.
	/// </summary>
	partial void ResetManagers();

	public void Dispose()
	{
		Singleton<NetworkManager>.Instance().CloseAllSocket();
		NetworkManager.SetGSAddr(string.Empty);
		if (mStarted)
		{
			mServer.Stop();
		}
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		if (Directory.Exists(mDataPath))
		{
			Directory.Delete(mDataPath, true);
		}
	}

	private static void ResetSingleton<T>() where T : class, new()
	{
		typeof(Singleton<T>).GetField("mInstance_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	private static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>
	/// The server on a free port, and the client's directory host setting pointed at it.
	/// </summary>
	private void StartServer()
	{
		int port = FreePort();
		mServer.Start(port);
		mStarted = true;
		IPManager.Instance().SetDirHost("127.0.0.1", port);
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
		StartServer();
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
		IPManager.Instance().SetDirHost("127.0.0.1", FreePort());
		bool[] ran = new bool[2];

		LoginManager.Instance().ConnectServer(Track(ran));
		Pump(() => ran[0] || ran[1]);

		Assert.True(ran[1]);
		Assert.False(ran[0]);
		Assert.False(NetworkManager.IsVaildAddr());
		Assert.Null(G.GameClient_GS);
	}

	[Fact]
	public void RaidInfo_GivesTheServersRaid_AndCountsDownToIt()
	{
		StartServer();

		RaidManager.Instance().PageRequestRaidInfo();
		Pump(() => RaidManager.Instance().GetMapId() != 0);

		Assert.Equal(mServer.Raids[0].MapId, RaidManager.Instance().GetMapId());
		Assert.Equal(mServer.Raids[0].CarId, RaidManager.Instance().GetCarId());
		float remain = RaidManager.Instance().GetRemainTime();
		Assert.InRange(remain, mServer.RaidWaitSeconds - 60, mServer.RaidWaitSeconds);
		RaidManager.Instance().Update(1f);
		Assert.Equal(remain - 1f, RaidManager.Instance().GetRemainTime(), 3);
	}

	private static string GetGSAddr()
	{
		return (string)typeof(NetworkManager).GetField("mGSAddr", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}
}
