using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CoreServicesLaterTests : IDisposable
{
	private readonly string mDataPath;

	public CoreServicesLaterTests()
	{
		mDataPath = Path.Combine(Path.GetTempPath(), "CoreServicesLaterTests_" + Guid.NewGuid().ToString("N"));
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
	public void PlayerSetting_SwitchesLastAcrossAFreshLoad()
	{
		PlayerSetting.ReadConfig();
		Assert.True(PlayerSetting.GetSoundOn());
		PlayerSetting.SetSoundOn(false);
		PlayerSetting.SetVibrate(false);
		PlayerSettingsManager.Instance().Save();

		// A restart: the saved settings are read again from the data folder.
		EngineHost.Reset();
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
