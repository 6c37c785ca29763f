/*
 * Leaderboard page that shows the player's name, mobile number, rank and score, plus a scroll list
 * of top entries from PlayerRankerManager. While the page is shown it is registered with the
 * manager for notifications. OnShow requests the list and draws the current data at once, and each
 * UpdateRanker callback redraws everything through FlushRankingUI and FlushRankingList. Tapping
 * the edit button or the mobile label opens an edit dialog, and its result is validated before the
 * number is sent to the manager.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class UipRankList : UiPageIReadyGo, IRanker
{
	public UiButton mModifyBtn;

	public UiBox mRankListBg;

	public UiBox mRankListTitle;

	public UiLabel mTitlePlayerName;

	public UiLabel mTitlePlayerScore;

	public UiScrollList mRankList;

	public UiBox mDecoration;

	public UiBox mMyRankBg;

	public UiBox mNoRank;

	public UiLabelButton mMyMobileLabel;

	public UiLabel mMsgLabel;

	public UiLabel mMyNickNameLabel;

	public UiNumber mMyRankLabel;

	public UiLabel mMyNoRankLabel;

	public UiNumber mMyScore;

	public UiRank mRankElem;

	public UipRankList()
	{
	}

    public override   void CreateChild()
	{
		AddControl((UiControl) mModifyBtn);
		AddControl((UiControl) mRankListBg);
		AddControl((UiControl) mRankListTitle);
		AddControl((UiControl) mTitlePlayerName);
		AddControl((UiControl) mTitlePlayerScore);
		AddControl((UiControl) mRankList);
		AddControl((UiControl) mMyRankBg);
		AddControl((UiControl) mMyMobileLabel);
		AddControl((UiControl) mMsgLabel);
		AddControl((UiControl) mMyNickNameLabel);
		AddControl((UiControl) mMyRankLabel);
		AddControl((UiControl) mMyNoRankLabel);
		AddControl((UiControl) mMyScore);
		AddControl((UiControl) mNoRank);
		AddControl((UiControl) mDecoration);
	}

    public override   void Init()
	{
	}

    public override   void OnShow()
	{
		UipRankList uipRankList = this;
		// Registers before requesting, so a notification raised by the request can reach
		// UpdateRanker.
		PlayerRankerManager.Instance().RegisterNotify(this);

        PlayerRankerManager.Instance().RequestRankingList();

		// Draws whatever data the manager already holds, without waiting for the reply.
		uipRankList.FlushRankingUI();
    }

    public override   void OnHide()
	{
		// Pairs with the registration in OnShow, so a hidden page receives no updates.
		PlayerRankerManager.Instance().UnRegisterNotify(this);
	}

	private bool DoButtonAction(UiControl button)
	{
		UipRankList uipRankList = this;
		if (RuntimeServices.EqualityOperator(button, mModifyBtn) || RuntimeServices.EqualityOperator(button, mMyMobileLabel))
		{
			uipRankList.ChangeMobileNum();
		}
		return false;
	}

	private void Chanllenge()
	{
		if (GarageManager.Instance().IsSelectedCarBuy())
		{
			PlayerRankerManager.Instance().BeginMatch();
		}
	}

	private void ChangeMobileNum()
	{
		CallSysDialog callSysDialog = new CallSysDialog();
		callSysDialog.mTitle = GameMessageManager.Instance().GetString(1076);
		callSysDialog.mText = mMyMobileLabel.mContext.GetText();
		// The callback always returns true, whether or not the number passes validation.
		callSysDialog.mEditChangeCallBack = delegate(string str) { OnChangeMobile(str); return true; };
		// Passes the same 11 that OnChangeMobile requires as the number's length.
		SystemCaller.Instance().CreateEditDialog(callSysDialog, 11);
	}

	private void OnChangeMobile(string str)
	{
		// Line breaks and spaces are stripped first, so "1 2345 678 901" becomes "12345678901",
		// which passes: 11 characters, starting with "1", all digits.
		str = str.Replace("\n", string.Empty);
		str = str.Replace(" ", string.Empty);
		if (string.IsNullOrEmpty(str) || str.Length != 11 || !str.StartsWith("1") || !StringEx.StringIsNumber(str))
		{
			// On invalid input the label keeps its old number, and message 1207 is shown instead.
			mMsgLabel.SetText(GameMessageManager.Instance().GetString(1207));
		}
		else
		{
			mMsgLabel.SetText(string.Empty);
			mMyMobileLabel.SetText(str);
			// The lock is cleared for the update and set again right after it.
			PlayerRankerManager.Instance().SetIsLockMobile(false);
			PlayerRankerManager.Instance().UpdateUserMobileNum(str);
			PlayerRankerManager.Instance().SetIsLockMobile(true);
		}
	}

	private void InitializeList(G2C_GetRankInfo info)
	{
	}

	private void FlushRankingUI()
	{
		UipRankList uipRankList = this;
		mMyNickNameLabel.SetText(PlayerRankerManager.Instance().GetPlayerName());
		string userMobileNum = PlayerRankerManager.Instance().GetUserMobileNum();
		// A null or empty number shows as empty text; otherwise it is trimmed.
		mMyMobileLabel.SetText((!string.IsNullOrEmpty(userMobileNum)) ? userMobileNum.Trim() : string.Empty);
		mMyRankLabel.SetCurValue((int)PlayerRankerManager.Instance().GetPlayerRank());
		mMyScore.SetCurValue((int)PlayerRankerManager.Instance().GetPlayerScore());
		mMsgLabel.SetText(string.Empty);
		// Rank 0 or any rank above 30 shows the no-rank label. For example, rank 31 or 0 hides the
		// number, while rank 12 shows it.
		if ((int)PlayerRankerManager.Instance().GetPlayerRank() > 30 || PlayerRankerManager.Instance().GetPlayerRank() == 0)
		{
			mMyRankLabel.Hide();
			mMyNoRankLabel.Show();
		}
		else
		{
			mMyRankLabel.Show();
			mMyNoRankLabel.Hide();
		}
		uipRankList.FlushRankingList();
	}

	private void FlushRankingList()
	{
		// Clears the list first, so repeated flushes never duplicate rows. A missing list or
		// ranking leaves the list empty.
		mRankList.DelAllControl();
		G2C_TopList rankingList = PlayerRankerManager.Instance().GetRankingList();
		if (rankingList == null)  return ;
		RankInfo[] ranking = rankingList.GetRanking();
		if (ranking == null)  return ;
		RankInfo[] array = ranking;
		for (int i = 0; i < array.Length; i++)
		{
			// Skipped only when both the name is empty and the score is at most 0. An empty name
			// with score 10 still gets a row.
			if (string.IsNullOrEmpty(array[i].GetName()) && (int)array[i].GetScore() <= 0)
			{
				continue;
			}
			// Each row is built from the mRankElem template; the score is shown as text in the
			// reward slot.
			UiRank uiRank = new UiRank(mRankElem);
			uiRank.SetPos(0, 0);
			uiRank.SetRank((int)array[i].GetRank());
			uiRank.SetName(array[i].GetName());
			uiRank.SetReward(array[i].GetScore().ToString());
			mRankList.AddControl(uiRank);
		}
		// Recomputes the scroll area once, after all rows are added.
		mRankList.AutoCaclContainRect();
    }

    public override   void OnButtonClick(UiButton button, int type)
	{
		UipRankList uipRankList = this;
		if (type == 0)
		{
			uipRankList.DoButtonAction(button);
		}
	}

    /// <summary>
    /// Ignores the argument and re-reads everything from the manager.
    /// </summary>
    public override   void UpdateRanker(G2C_TopList lisr)
	{
		UipRankList uipRankList = this;
        uipRankList.FlushRankingUI();
	}

    public override   void UpdateWinnerList(G2C_WinnerList lisr)
	{
	}

    public override   void GetIMSI(string str)
	{
	}

    public override   void UpdateRankerText(G2C_GetRankInfo info)
	{
	}

    public override   void Main()
	{
	}
}
