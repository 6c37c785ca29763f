using System;
using System.IO;

/// <summary>
/// The connection to the game host (G.GameClient_GS, and NetworkManager's thief client): sends the
/// game's requests and hands each reply, on the main thread, to the manager that asked for it.
/// </summary>
[Serializable]
public partial class OnlineGameClient : GameClient
{
	public override void OnReceive(int msgId, uint msgCode, BinaryReader reader)
	{
		switch (msgId)
		{
		case RaidManager.MSG_RAID_INFO:
		case RaidManager.MSG_START_RAID:
			RaidManager.Instance().ReceiveRaidInfo(Read<G2C_GetRaidInfo>(reader), msgCode);
			break;
		default:
			ReceiveReply(msgId, msgCode, reader);
			break;
		}
	}

	/// <summary>
	/// The rank match's, the lottery chest's and the notices' replies, in OnlineGameClient.Replies.cs.
	/// </summary>
	partial void ReceiveReply(int msgId, uint msgCode, BinaryReader reader);

	private static T Read<T>(BinaryReader reader) where T : NetMessage, new()
	{
		T msg = new T();
		msg.Read(reader);
		return msg;
	}
}
