using System;
using System.IO;

/// <summary>
/// Base of the messages between the client and the game's hosts. A message is the body of a frame
/// (see GameClient): its fields in order, numbers little-endian and strings length-prefixed UTF-8,
/// as BinaryWriter writes them. C2G_* messages write, G2C_* messages read.
/// </summary>
[Serializable]
public class NetMessage
{
	virtual public void Write(BinaryWriter writer)
	{
	}

	virtual public void Read(BinaryReader reader)
	{
	}
}
