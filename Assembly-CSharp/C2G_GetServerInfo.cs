using System;
using System.IO;

/// <summary>
/// Message 1001 to the directory host: the client's version (four bytes) and platform, which the
/// host checks before naming the game host (G2C_ServerInfo).
/// </summary>
[Serializable]
public class C2G_GetServerInfo : NetMessage
{
	public byte[] mVersion;

	public uint mPlatformId;

	public override void Write(BinaryWriter writer)
	{
		writer.Write(mVersion, 0, 4);
		writer.Write(mPlatformId);
	}
}
