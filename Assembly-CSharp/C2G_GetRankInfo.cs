using System;

/// <summary>
/// Message 5007 to the game host, asking for the rank match's settings (G2C_GetRankInfo). It carries no fields.
/// </summary>
[Serializable]
public class C2G_GetRankInfo : NetMessage
{
}
