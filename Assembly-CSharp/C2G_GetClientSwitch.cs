using System;

/// <summary>
/// Message 5008 to the game host (C2G.GET_CLIENT_SWITCH), asking for the client's switches
/// (G2C_GetClientSwitch). It carries no fields.
/// </summary>
[Serializable]
public class C2G_GetClientSwitch : NetMessage
{
}
