using System;
using System.IO;

/// <summary>
/// The game host's reply to C2G_GetClientSwitch (message 5008): whether the rank match is open, the
/// service code shown on the About page, and the purchase points ordered without the confirmation
/// page.
/// </summary>
[Serializable]
public class G2C_GetClientSwitch : NetMessage
{
	private bool mOpenRankMatch;

	private string mSMString;

	private int[] mNoConfirmList;

	public override void Read(BinaryReader reader)
	{
		mOpenRankMatch = reader.ReadBoolean();
		mSMString = reader.ReadString();
		mNoConfirmList = new int[reader.ReadInt32()];
		for (int i = 0; i < mNoConfirmList.Length; i++)
		{
			mNoConfirmList[i] = reader.ReadInt32();
		}
	}

	virtual public bool IsOpenRankMatch()
	{
		return mOpenRankMatch;
	}

	virtual public string GetSMString()
	{
		return mSMString;
	}

	virtual public int[] GetNoConfirmList()
	{
		return mNoConfirmList;
	}
}
