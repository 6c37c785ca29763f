using System;
using System.IO;

/// <summary>
/// The connection to the game host (G.GameClient_GS, and NetworkManager's thief client): sends the
/// game's requests and hands each reply, on the main thread, to the manager that asked for it.
/// </summary>
[Serializable]
public partial class OnlineGameClient : GameClient
{
	public const int MSG_PROMOTE = 1003;

	public override void OnReceive(int msgId, uint msgCode, BinaryReader reader)
	{
		switch (msgId)
		{
		case MSG_PROMOTE:
			GamePusherManager.Instance().ReceivePushUnit(Read<G2C_PromoteMsg>(reader));
			break;
		case RaidManager.MSG_RAID_INFO:
		case RaidManager.MSG_START_RAID:
			RaidManager.Instance().ReceiveRaidInfo(Read<G2C_GetRaidInfo>(reader), msgCode);
			break;
		default:
			ReceiveRank(msgId, msgCode, reader);
			ReceiveChest(msgId, msgCode, reader);
			break;
		}
	}

	/// <summary>
	/// The rank match's replies, in OnlineGameClient.Rank.cs.
	/// </summary>
	partial void ReceiveRank(int msgId, uint msgCode, BinaryReader reader);

	/// <summary>
	/// The lottery chest's replies, in OnlineGameClient.Chest.cs.
	/// </summary>
	partial void ReceiveChest(int msgId, uint msgCode, BinaryReader reader);

	private static T Read<T>(BinaryReader reader) where T : NetMessage, new()
	{
		T msg = new T();
		msg.Read(reader);
		return msg;
	}
}
