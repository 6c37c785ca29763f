using System;
using System.IO;

/// <summary>
/// The rank match's replies from the game host, handed to PlayerRankerManager.
/// </summary>
public partial class OnlineGameClient
{
	partial void ReceiveRank(int msgId, uint msgCode, BinaryReader reader)
	{
		switch (msgId)
		{
		case 5002:
			ReceiveUploadScore(msgCode, reader);
			break;
		case 5003:
			PlayerRankerManager.Instance().ReceiveRankingList(Read<G2C_TopList>(reader));
			break;
		case 5007:
			PlayerRankerManager.Instance().ReceiveRankInfo(Read<G2C_GetRankInfo>(reader));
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
