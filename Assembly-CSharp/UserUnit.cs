using System;

/// <summary>
/// The player as the rank match knows them: name, mobile number and best score.
/// </summary>
[Serializable]
public class UserUnit
{
	public string mCharName = string.Empty;

	public string mMobileNum = string.Empty;

	public uint mBestScore;
}
