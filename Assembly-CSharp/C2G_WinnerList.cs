using System;

/// <summary>
/// Message 5015 to the game host, asking for the winner list (G2C_WinnerList). It carries no fields.
/// </summary>
[Serializable]
public class C2G_WinnerList : NetMessage
{
}
