using System;
using System.IO;

/// <summary>
/// The game host's reply to C2G_WinnerList (message 5015): a heading and the winners' rows.
/// </summary>
[Serializable]
public class G2C_WinnerList : NetMessage
{
	private string mWinnerMsg;

	private WinnerInfo[] mWinnerList;

	public override void Read(BinaryReader reader)
	{
		mWinnerMsg = reader.ReadString();
		mWinnerList = new WinnerInfo[reader.ReadInt32()];
		for (int i = 0; i < mWinnerList.Length; i++)
		{
			mWinnerList[i] = new WinnerInfo();
			mWinnerList[i].Read(reader);
		}
	}

	virtual public string GetWinnerMsg()
	{
		return mWinnerMsg;
	}

	virtual public WinnerInfo[] GetWinnerList()
	{
		return mWinnerList;
	}
}
