using System;
using System.IO;

/// <summary>
/// A notice that the game host pushes after login (message 1003): shown when ucSwitch is 1;
/// ucDialogType 2 makes its link clickable.
/// </summary>
[Serializable]
public class G2C_PromoteMsg : NetMessage
{
	public byte ucSwitch;

	public byte ucDialogType;

	private string mTitle;

	private string mContent;

	private string mLink;

	public override void Read(BinaryReader reader)
	{
		ucSwitch = reader.ReadByte();
		ucDialogType = reader.ReadByte();
		mTitle = reader.ReadString();
		mContent = reader.ReadString();
		mLink = reader.ReadString();
	}

	virtual public string GetTitle()
	{
		return mTitle;
	}

	virtual public string GetContent()
	{
		return mContent;
	}

	virtual public string GetLink()
	{
		return mLink;
	}
}
