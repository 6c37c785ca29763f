using System;
using System.IO;

/// <summary>
/// The directory host's reply (message 1001): the game host's address ("ip:port"), and, when the
/// client's version is refused (reply code other than 1), how to update (OPType: 0 or 3 forced,
/// 1 or 2 offered, 4 closed) and where (WebSite).
/// </summary>
[Serializable]
public class G2C_ServerInfo : NetMessage
{
	private int mOPType;

	private string mServerInfo;

	private string mWebSite;

	public override void Read(BinaryReader reader)
	{
		mOPType = reader.ReadInt32();
		mServerInfo = reader.ReadString();
		mWebSite = reader.ReadString();
	}

	virtual public int GetOPType()
	{
		return mOPType;
	}

	virtual public string GetServerInfo()
	{
		return mServerInfo;
	}

	virtual public string GetWebSite()
	{
		return mWebSite;
	}
}
