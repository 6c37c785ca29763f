/// <summary>
/// The game host's answers to an upload (C2G_UploadScore), the reply code of message 5002 and the
/// result that PlayerRankerManager.ReceiveUploadScore hands to the IRanker listeners.
/// </summary>
public enum RankListResult
{
	RET_UPLOAD_FAIL = 0,
	RET_UPLOAD_SUCCESS = 1,
	RET_UPLOAD_BETTER_SCORE_EXIST = 2
}
