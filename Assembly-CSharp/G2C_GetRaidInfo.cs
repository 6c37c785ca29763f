using System;
using System.IO;

/// <summary>
/// The game host's raid state (messages 5014 and 5009): the raid's map, kind (career) and car, and
/// the seconds until it opens (code 1) or until the next one (code 1009).
/// </summary>
[Serializable]
public class G2C_GetRaidInfo : NetMessage
{
	private int mMapId;

	private int mKindId;

	private int mCarId;

	private float mRaidRemainTime;

	public override void Read(BinaryReader reader)
	{
		mMapId = reader.ReadInt32();
		mKindId = reader.ReadInt32();
		mCarId = reader.ReadInt32();
		mRaidRemainTime = reader.ReadSingle();
	}

	virtual public int GetMapId()
	{
		return mMapId;
	}

	virtual public int GetKindId()
	{
		return mKindId;
	}

	virtual public int GetCarId()
	{
		return mCarId;
	}

	virtual public float GetRaidRemainTime()
	{
		return mRaidRemainTime;
	}
}
