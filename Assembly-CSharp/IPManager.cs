using System;

/// <summary>
/// The address of the game's directory host, read from config/Server/Server.csv (one row: the
/// host's address and port). The online client connects there first and is told the game host's
/// address in reply.
/// </summary>
[Serializable]
public class IPManager : Singleton<IPManager>
{
	private readonly string CONFIG_PATH = "config/Server/Server.csv";

	private string mDirHostIP = string.Empty;

	private int mDirHostPort;

	public IPManager()
	{
		Csv csv = new Csv(CONFIG_PATH);
		if (csv.CanRead())
		{
			mDirHostIP = csv.ReadString();
			mDirHostPort = csv.ReadInt();
		}
		csv.Close();
	}

	virtual public string GetDirHostIP()
	{
		return mDirHostIP;
	}

	virtual public int GetDirHostPort()
	{
		return mDirHostPort;
	}
}
