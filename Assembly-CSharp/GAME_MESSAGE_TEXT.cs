using System;

/// <summary>
/// Ids of texts in config/GameMessage/GameMessage.csv.
/// </summary>
[Serializable]
public class GAME_MESSAGE_TEXT
{
	public const int SETTING_GRAVITY_OPEN = 1189;

	public const int SETTING_GRAVITY_CLOSE = 1190;
}
