using System;
using System.IO;

/// <summary>
/// Message 5005 to the game host: open a lottery chest, paid from the coins the player holds
/// (unCoin).
/// </summary>
[Serializable]
public class C2G_OpenLotteryChest : NetMessage
{
	public uint unCoin;

	public override void Write(BinaryWriter writer)
	{
		writer.Write(unCoin);
	}
}
