using System;
using System.IO;

/// <summary>
/// Message 1002, sent first on each connection to the game host: the device id, which names the
/// player whose scores, raids and chests the host keeps.
/// </summary>
[Serializable]
public class C2G_Login : NetMessage
{
	public string mDeviceId;

	public override void Write(BinaryWriter writer)
	{
		writer.Write(mDeviceId);
	}
}
