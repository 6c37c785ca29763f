using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CoreServicesTests : IDisposable
{
	private readonly string mDataPath;

	public CoreServicesTests()
	{
		mDataPath = Path.Combine(Path.GetTempPath(), "CoreServicesTests_" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", mDataPath);
		EngineHost.Reset();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		if (Directory.Exists(mDataPath))
		{
			Directory.Delete(mDataPath, true);
		}
	}

	[Fact]
	public void GameMessageManager_ReadsItsCsv_AndGivesEmptyForUnknownId()
	{
		GameMessageManager messages = (GameMessageManager)Activator.CreateInstance(typeof(GameMessageManager), true);

		Assert.Equal("OK", messages.GetString(1020));
		Assert.Equal("Bought {0} x {1}.", messages.GetString(1015));
		Assert.Equal(string.Empty, messages.GetString(424242));
	}

	[Fact]
	public void GemCfgManager_LoadsPacks_AndListsOnlyUnlocked()
	{
		GemCfgManager gems = new GemCfgManager();
		gems.Initialize();

		Assert.Equal(3, gems.GetGemCfgDic().Count);
		Assert.Equal("10% off", gems.GetGemCfgDic()[10002].mDecountDesc);
		Assert.Equal(new uint[] { 10001, 10002 }, gems.GetValidCfgList().ConvertAll(g => g.mIAPCode).ToArray());
	}

	[Fact]
	public void VersionManager_ShortCsvRow_ReadsMissingCellsAsZero()
	{
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "config", "Version", "Version.csv");
		string shipped = File.ReadAllText(file);
		try
		{
			File.WriteAllText(file, "3,7\n");
			VersionManager version = new VersionManager();

			Assert.Equal(new byte[] { 3, 7, 0, 0 }, version.GetVersion());
			Assert.Equal(0u, version.GetPlatformId());
		}
		finally
		{
			File.WriteAllText(file, shipped);
		}
	}
}
