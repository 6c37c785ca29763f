using System;

/// <summary>
/// Message 5004 to the game host, asking for what the lottery chest holds (G2C_GetLotteryChestInfo). It carries no fields.
/// </summary>
[Serializable]
public class C2G_GetLotteryChestInfo : NetMessage
{
}
