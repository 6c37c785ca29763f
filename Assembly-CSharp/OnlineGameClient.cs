using System;
using System.IO;

/// <summary>
/// The connection to the game host (G.GameClient_GS, and NetworkManager's thief client): sends the
/// game's requests and hands each reply, on the main thread, to the manager that asked for it.
/// </summary>
[Serializable]
public class OnlineGameClient : GameClient
{
	public const int MSG_PROMOTE = 1003;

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

	private static T Read<T>(BinaryReader reader) where T : NetMessage, new()
	{
		T msg = new T();
		msg.Read(reader);
		return msg;
	}

	/// <summary>
	/// The client switches', the rank match's, the lottery chest's and the notices' replies.
	/// </summary>
	private void ReceiveReply(int msgId, uint msgCode, BinaryReader reader)
	{
		switch (msgId)
		{
		case MSG_PROMOTE:
			GamePusherManager.Instance().ReceivePushUnit(Read<G2C_PromoteMsg>(reader));
			break;
		case 5002:
			ReceiveUploadScore(msgCode, reader);
			break;
		case 5003:
			PlayerRankerManager.Instance().ReceiveRankingList(Read<G2C_TopList>(reader));
			break;
		case 5004:
			ChestManager.Instance().ReceiveInfo(Read<G2C_GetLotteryChestInfo>(reader));
			break;
		case 5005:
			ChestManager.Instance().ReceiveChestReward(Read<G2C_OpenLotteryChest>(reader), msgCode);
			break;
		case 5007:
			PlayerRankerManager.Instance().ReceiveRankInfo(Read<G2C_GetRankInfo>(reader));
			break;
		case CheatManager.MSG_CLIENT_SWITCH:
			CheatManager.Instance().ReceiveClientSwitch(Read<G2C_GetClientSwitch>(reader));
			break;
		case 5015:
			PlayerRankerManager.Instance().ReceiveWinnerList(Read<G2C_WinnerList>(reader));
			break;
		}
	}

	/// <summary>
	/// Code 1 took the score; RET_UPLOAD_BETTER_SCORE_EXIST kept a better one that the host holds,
	/// which comes with the reply and becomes the player's best; anything else failed.
	/// </summary>
	private void ReceiveUploadScore(uint msgCode, BinaryReader reader)
	{
		PlayerRankerManager ranker = PlayerRankerManager.Instance();
		if (msgCode == (uint)RankListResult.RET_UPLOAD_SUCCESS)
		{
			ranker.UploadSuccess();
		}
		else if (msgCode == (uint)RankListResult.RET_UPLOAD_BETTER_SCORE_EXIST)
		{
			SystemCaller.Instance().CancelLoadingDialog();
			Singleton<NetworkManager>.Instance().EndClient();
			ranker.UpdateBestScore(reader.ReadUInt32());
			ranker.ReceiveUploadScore((int)RankListResult.RET_UPLOAD_BETTER_SCORE_EXIST);
		}
		else
		{
			ranker.UploadFail();
		}
	}
}
