using System;

/// <summary>
/// Message 5014 to the game host (C2G.C2G_GET_RAID_INFO), asking for the raid's state
/// (G2C_GetRaidInfo). It carries no fields.
/// </summary>
[Serializable]
public class C2G_GetRaidInfo : NetMessage
{
}
