using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CoreServicesTests : IDisposable
{
	private readonly string mDataPath;

	public CoreServicesTests()
	{
		mDataPath = TestGame.Begin();
	}

	public void Dispose()
	{
		TestGame.End(mDataPath);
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

	[Fact]
	public void PlayerSetting_SwitchesLastAcrossAFreshLoad()
	{
		PlayerSetting.ReadConfig();
		Assert.True(PlayerSetting.GetSoundOn());
		PlayerSetting.SetSoundOn(false);
		PlayerSetting.SetVibrate(false);
		PlayerSettingsManager.Instance().Save();

		// A restart: the saved settings are read again from the data folder.
		EngineHost.Reset();
		TestGame.ResetManagers();
		PlayerSetting.mSoundOn = true;
		PlayerSetting.mVibrate = true;
		PlayerSetting.ReadConfig();

		Assert.False(PlayerSetting.GetSoundOn());
		Assert.False(PlayerSetting.GetVibrate());
		Assert.True(PlayerSetting.GetMusicOn());
		Assert.Equal(0f, G.SoundMax);
		Assert.Equal(1f, G.MusicMax);
	}

	[Fact]
	public void CharacterManager_LoadsCharactersAndSkills_AndPicksFirstOwned()
	{
		CharacterManager characters = new CharacterManager();
		characters.Initialize();

		Assert.Equal(2, characters.GetCharacterCount());
		Character gin = characters.GetCharacter(1);
		Assert.Equal("Gin", gin.GetCharacterName());
		Assert.Equal(2000, gin.GetNextLevelGoldPrice());
		Assert.Equal(0.05f, gin.GetCurSkillRatio(ESkillType.ST_GoldAdd), 3);
		Assert.Equal(ESkillType.ST_FreeProp, characters.GetCharacter(2).GetSkillByIndex(0).GetSkillType());
		Assert.False(characters.IsOwnedCharacter(2));
		Assert.Same(gin, characters.GetCurCharacter());
	}

	[Fact]
	public void SignInManager_CountsTheFirstSignInOfADayOnly()
	{
		SignInManager signIn = new SignInManager();

		// UipDaySignIn signs in only while today is not signed yet.
		Assert.False(signIn.IsTodaySignin());
		signIn.SetSiginDay();
		Assert.Equal(1, signIn.GetSeries());
		Assert.True(signIn.IsTodaySignin());

		// The next day: the last sign-in was yesterday, so the streak goes on.
		PlayerSettingsManager.Instance().SetString("Days", DateTime.Now.AddDays(-1).ToString("d"));
		Assert.False(signIn.IsTodaySignin());
		Assert.True(signIn.IsSeries());
		signIn.SetSiginDay();
		Assert.Equal(2, signIn.GetSeries());
	}
}
