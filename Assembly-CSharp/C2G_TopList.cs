using System;

/// <summary>
/// Message 5003 to the game host, asking for the top list and the player's own place (G2C_TopList). It carries no fields.
/// </summary>
[Serializable]
public class C2G_TopList : NetMessage
{
}
