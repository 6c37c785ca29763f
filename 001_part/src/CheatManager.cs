using System;
using System.Collections.Generic;

/// <summary>
/// The channel's switches for this build, read from config/Cheat/Cheat.csv by GetGoods: the first
/// row holds whether the rank match is open (0/1) and the service code shown on the About page;
/// each further row is a purchase point ordered without the confirmation page. Until GetGoods runs
/// the rank match is closed and every purchase asks for confirmation.
/// </summary>
[Serializable]
public class CheatManager : Singleton<CheatManager>
{
	private readonly string CONFIG_PATH = "config/Cheat/Cheat.csv";

	private bool mOpenRankMatch;

	private string mSMString = string.Empty;

	private List<int> mNoConfirmList = new List<int>();

	virtual public void GetGoods()
	{
		mNoConfirmList.Clear();
		Csv csv = new Csv(CONFIG_PATH);
		if (csv.CanRead())
		{
			mOpenRankMatch = csv.ReadInt() != 0;
			mSMString = csv.ReadString();
			csv.NextLine();
			while (csv.CanRead())
			{
				mNoConfirmList.Add(csv.ReadInt());
				csv.NextLine();
			}
		}
		csv.Close();
	}

	virtual public bool IsNoConfirm(int purchaseId)
	{
		return mNoConfirmList.Contains(purchaseId);
	}

	virtual public bool OpenRankMatch()
	{
		return mOpenRankMatch;
	}

	virtual public string GetSMString()
	{
		return mSMString;
	}
}
