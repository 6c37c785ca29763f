using System;
using System.IO;

/// <summary>
/// The game host's reply to C2G_GetLotteryChestInfo (message 5004): what the lottery chest costs
/// and may give, as text for the chest page.
/// </summary>
[Serializable]
public class G2C_GetLotteryChestInfo : NetMessage
{
	[Serializable]
	public class ChestInfo
	{
		public string mInfo;

		virtual public string GetInfo()
		{
			return mInfo;
		}
	}

	public ChestInfo kInfo = new ChestInfo();

	public override void Read(BinaryReader reader)
	{
		kInfo.mInfo = reader.ReadString();
	}
}
