/*
 * Gathers the dialog text ids as int constants in one unbroken block from 2000 to 2011: a title,
 * five notices, four button labels and one error. Being const, each value is copied into the code
 * that uses it when that code is compiled.
 */
using System;

/// <summary>
/// Ids of the dialog texts in config/GameMessage/GameMessage.csv.
/// </summary>
[Serializable]
public class TextForMatID
{
	public const int DIALOG_COMMON_TITLE_TIP = 2000;

	public const int DIALOG_NOTICE_WARNING = 2001;

	public const int DIALOG_NOTICE_RESTART = 2002;

	public const int DIALOG_NOTICE_QUIT = 2003;

	public const int DIALOG_NOTICE_UPLOAD = 2004;

	public const int DIALOG_NOTICE_USCORE = 2005;

	public const int DIALOG_BUTTON_OK = 2006;

	public const int DIALOG_BUTTON_CANCEL = 2007;

	public const int DIALOG_BUTTON_RESTART = 2008;

	public const int DIALOG_BUTTON_QUIT = 2009;

	public const int DIALOG_BUTTON_WAIT = 2010;

	public const int DIALOG_ERROR_MOBILENUM = 2011;
}
