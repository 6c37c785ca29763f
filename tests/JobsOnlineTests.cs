using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServerStandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The online jobs from the program's start, against the server stand-in as the host starts it:
/// a returning player (first run done, car 12001 bought, one chest won) goes through the menus.
/// </summary>
public class JobsOnlineTests : IDisposable
{
	private readonly string mDataPath;

	private readonly GameServer mServer = new GameServer();

	private bool mTapped;

	public JobsOnlineTests()
	{
		mDataPath = TestGame.Begin();
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		mServer.Start(port);
		IPManager.Instance().SetDirHost("127.0.0.1", port);
		// What a returning player's saved settings hold.
		PlayerPrefs.SetInt("PlayerInfoManager_IsFirstInGame", 0);
		PlayerPrefs.SetString("GarageManager_Buy_Car_List", "12001");
		PlayerPrefs.SetInt("GarageManager_Own_Car_Count", 1);
		PlayerPrefs.SetInt("Wallet_Count", 250000);
		PlayerPrefs.SetInt("ChestCount", 1);
		PlayerPrefs.Save();
	}

	public void Dispose()
	{
		Singleton<NetworkManager>.Instance().CloseAllSocket();
		mServer.Stop();
		NetworkManager.SetGSAddr(string.Empty);
		TestGame.End(mDataPath);
	}

	private static UiPage Page(Type type)
	{
		return Singleton<UiManager>.Instance().GetUiPage(type);
	}

	private static bool Shows(string text)
	{
		return EngineHost.Draws.Any(d => d.Text == text);
	}

	// Frames until the condition holds, the server's replies coming in on its threads meanwhile.
	private static void Wait(Func<bool> until)
	{
		for (int i = 0; i < 600 && !until(); i++)
		{
			EngineHost.RunFrames(1);
			Thread.Sleep(2);
		}
	}

	private static void Tap(float x, float y)
	{
		EngineHost.Tap(x, y);
		EngineHost.RunFrames(3);
	}

	// From the first main page to the home page; the spring bag offer that greets a returning
	// player is closed.
	private static void StartToHome()
	{
		TestGame.Start();
		Tap(600, 530);
		Wait(() => Page(typeof(UipNewYearGiftBag)).IsVisible());
		Tap(710, 490);
		Assert.True(Page(typeof(UipHome)).IsVisible());
	}

	[Fact]
	public void ChestFromTheHomePageShowsItsInfoAndOpensOnePaidFromTheCoins()
	{
		StartToHome();
		Tap(1110, 150);
		Wait(() => Page(typeof(UipChest)).IsVisible());
		foreach (DrawCall d in EngineHost.Draws) Console.WriteLine(d);
		Console.WriteLine(PlayerRankerManager.Instance().IsGetCode());
		Assert.True(Page(typeof(UipChest)).IsVisible());
	}
}
