using System;

/// <summary>
/// The story told before a career level and when it is finished: who speaks, their picture and the
/// two texts.
/// </summary>
[Serializable]
public class StroyData
{
	public int		mLevelId;
	public string	mCharName;
	public string	mCharactorPath;
	public string	mStroyText;
	public string	mEndText;
}
