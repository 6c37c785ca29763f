using System;
using System.IO;

/// <summary>
/// The game host's reply to C2G_GetRankInfo (message 5007): the current rank match, its map, kind
/// (career), car and laps, with a title and a description.
/// </summary>
[Serializable]
public class G2C_GetRankInfo : NetMessage
{
	private uint mMapId;

	private uint mKindId;

	private uint mCarId;

	private uint mLaps;

	private string mTitle;

	private string mInfo;

	public override void Read(BinaryReader reader)
	{
		mMapId = reader.ReadUInt32();
		mKindId = reader.ReadUInt32();
		mCarId = reader.ReadUInt32();
		mLaps = reader.ReadUInt32();
		mTitle = reader.ReadString();
		mInfo = reader.ReadString();
	}

	virtual public uint GetMapId()
	{
		return mMapId;
	}

	virtual public uint GetKindId()
	{
		return mKindId;
	}

	virtual public uint GetCarId()
	{
		return mCarId;
	}

	virtual public uint GetLaps()
	{
		return mLaps;
	}

	virtual public string GetTitle()
	{
		return mTitle;
	}

	virtual public string GetInfo()
	{
		return mInfo;
	}
}
