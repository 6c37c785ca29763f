using System;
using System.IO;

/// <summary>
/// The game host's reply to C2G_TopList (message 5003): the player's own place (0 when the player
/// has no score), best score, name and mobile number as the host keeps them, the rank match's
/// time limit in hundredths of a second, and the top rows.
/// </summary>
[Serializable]
public class G2C_TopList : NetMessage
{
	private uint mRank;

	private uint mScore;

	private string mName;

	private string mMobile;

	private uint mRaceTime;

	private RankInfo[] mRanking;

	public override void Read(BinaryReader reader)
	{
		mRank = reader.ReadUInt32();
		mScore = reader.ReadUInt32();
		mName = reader.ReadString();
		mMobile = reader.ReadString();
		mRaceTime = reader.ReadUInt32();
		mRanking = new RankInfo[reader.ReadInt32()];
		for (int i = 0; i < mRanking.Length; i++)
		{
			mRanking[i] = new RankInfo();
			mRanking[i].Read(reader);
		}
	}

	virtual public uint GetRank()
	{
		return mRank;
	}

	virtual public uint GetScore()
	{
		return mScore;
	}

	virtual public string GetName()
	{
		return mName;
	}

	virtual public string GetMobile()
	{
		return mMobile;
	}

	virtual public uint GetRaceTime()
	{
		return mRaceTime;
	}

	virtual public RankInfo[] GetRanking()
	{
		return mRanking;
	}
}
