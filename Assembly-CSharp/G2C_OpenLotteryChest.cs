using System;
using System.IO;

/// <summary>
/// The game host's reply to C2G_OpenLotteryChest (message 5005, code 1 opened, 1003 too few coins):
/// the player's coins after paying, and the award drawn (item type, count, description).
/// </summary>
[Serializable]
public class G2C_OpenLotteryChest : NetMessage
{
	[Serializable]
	public class ChestAward
	{
		public uint mItemType;

		public uint mCnt;

		public string mDesc;

		virtual public uint GetItemType()
		{
			return mItemType;
		}

		virtual public uint GetCnt()
		{
			return mCnt;
		}

		virtual public string GetDesc()
		{
			return mDesc;
		}
	}

	private uint mCoin;

	public ChestAward kAward = new ChestAward();

	public override void Read(BinaryReader reader)
	{
		mCoin = reader.ReadUInt32();
		kAward.mItemType = reader.ReadUInt32();
		kAward.mCnt = reader.ReadUInt32();
		kAward.mDesc = reader.ReadString();
	}

	virtual public uint GetCoin()
	{
		return mCoin;
	}
}
