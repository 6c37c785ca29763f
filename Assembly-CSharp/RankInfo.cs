using System;
using System.IO;

/// <summary>
/// One row of the top list: place, name and score.
/// </summary>
[Serializable]
public class RankInfo
{
	private uint mRank;

	private string mName;

	private uint mScore;

	virtual public void Read(BinaryReader reader)
	{
		mRank = reader.ReadUInt32();
		mName = reader.ReadString();
		mScore = reader.ReadUInt32();
	}

	virtual public uint GetRank()
	{
		return mRank;
	}

	virtual public string GetName()
	{
		return mName;
	}

	virtual public uint GetScore()
	{
		return mScore;
	}
}
