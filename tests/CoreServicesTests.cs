/*
 * Checks two core services against a fresh game that TestGame.Begin sets up for each test and
 * TestGame.End removes. VersionManager is tested on a version row with cells missing, and
 * SignInManager on keeping a sign-in streak across consecutive days.
 */
using System;
using System.IO;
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
	public void VersionManager_ShortCsvRow_ReadsMissingCellsAsZero()
	{
		// The test overwrites the version CSV in the build output. The finally block writes the
		// saved text back, so later tests, which run one at a time, read the real row.
		string file = Path.Combine(AppContext.BaseDirectory, "Resources", "config", "Version", "Version.csv");
		string shipped = File.ReadAllText(file);
		try
		{
			File.WriteAllText(file, "3,7\n");
			VersionManager version = new VersionManager();

			// Only two cells are given, so the third and fourth version bytes and the platform id
			// all come out as 0.
			Assert.Equal(new byte[] { 3, 7, 0, 0 }, version.GetVersion());
			Assert.Equal(0u, version.GetPlatformId());
		}
		finally
		{
			File.WriteAllText(file, shipped);
		}
	}

	[Fact]
	public void SignInManager_ASignInTheDayAfterTheLastGoesOnWithTheStreak()
	{
		SignInManager signIn = new SignInManager();
		signIn.SetSiginDay();

		// The next day: the last sign-in was yesterday, so the streak goes on.
		PlayerSettingsManager.Instance().SetString("Days", DateTime.Now.AddDays(-1).ToString("d"));
		Assert.False(signIn.IsTodaySignin());
		Assert.True(signIn.IsSeries());
		signIn.SetSiginDay();
		Assert.Equal(2, signIn.GetSeries());
	}
}
