using System;
using System.IO;

/// <summary>
/// The lottery chest's replies from the game host, handed to ChestManager.
/// </summary>
public partial class OnlineGameClient
{
	partial void ReceiveChest(int msgId, uint msgCode, BinaryReader reader)
	{
		switch (msgId)
		{
		case 5004:
			ChestManager.Instance().ReceiveInfo(Read<G2C_GetLotteryChestInfo>(reader));
			break;
		case 5005:
			ChestManager.Instance().ReceiveChestReward(Read<G2C_OpenLotteryChest>(reader), msgCode);
			break;
		}
	}
}
