using System;

/// <summary>
/// Message 5009 to the game host, a number that C2G leaves free: start the open raid. Answered
/// with G2C_GetRaidInfo, code 1008 when it may start. It carries no fields.
/// </summary>
[Serializable]
public class C2G_StartRaid : NetMessage
{
}
