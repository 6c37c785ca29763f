using System;
using System.IO;

/// <summary>
/// One row of the winner list: place, name, mobile number and award.
/// </summary>
[Serializable]
public class WinnerInfo
{
	private uint mRanking;

	private string mWinnerName;

	private string mWinnerMobile;

	private string mWinnerAward;

	virtual public void Read(BinaryReader reader)
	{
		mRanking = reader.ReadUInt32();
		mWinnerName = reader.ReadString();
		mWinnerMobile = reader.ReadString();
		mWinnerAward = reader.ReadString();
	}

	virtual public uint GetRanking()
	{
		return mRanking;
	}

	virtual public string GetWinnerName()
	{
		return mWinnerName;
	}

	virtual public string GetWinnerMobile()
	{
		return mWinnerMobile;
	}

	virtual public string GetWinnerAward()
	{
		return mWinnerAward;
	}
}
