using System;

/// <summary>
/// Message 5008 to the game host, asking for the raid's state (G2C_GetRaidInfo). It carries no fields.
/// </summary>
[Serializable]
public class C2G_GetRaidInfo : NetMessage
{
}
