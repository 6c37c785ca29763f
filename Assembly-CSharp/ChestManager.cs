/*
 * Runs the lottery-chest feature as a lazily created singleton. It fetches chest info, opens a
 * chest when the player has one and at least 20000 coins, applies the reward and counts opens in
 * PlayerSettingsManager. Server work goes through LoginManager.ConnectServer with a ConnectToDo:
 * its success callback sends the request and its failure callback shows a dialog. Replies arrive
 * through ReceiveInfo and ReceiveChestReward, which end the client connection and close the
 * loading dialog. When coins are short, a gold exchange is started and the nested wallet listener
 * retries OpenChest once it succeeds.
 */
using System;
using UnityEngine;

[Serializable]
public class ChestManager
{
	[Serializable]
	private class OpenChestObject : IWallet
	{
		public bool mIsOpenChest;

		public virtual void OnChangeWallet(int curValue)
		{
		}

		public virtual void OnChangeGem(int curValue)
		{
		}

		public virtual void OnExchangeGoldSuccess(int curValue)
		{
			if (mIsOpenChest)
			{
				// The flag is cleared after OpenChest returns. This also cancels any flag that
				// PurchaseRemind set again during that call.
				ChestManager.Instance().OpenChest();
				mIsOpenChest = false;
			}
		}

		/// <summary>
		/// A failed exchange drops the pending open, so a later unrelated exchange will not trigger
		/// one.
		/// </summary>
		public virtual void OnExchangeGoldFail()
		{
			mIsOpenChest = false;
		}
	}

	private const int OPEN_CHEST_COST = 20000;

	private static ChestManager mInstance;

	private readonly string CHEST_TIMES = "Chest_Times";

	/// <summary>
	/// Filled by ReceiveInfo. Once set, ShowChestPage reuses it without contacting the server.
	/// </summary>
	private G2C_GetLotteryChestInfo mChestInfo;

	private uint mOpenTimes;

	private OpenChestObject mOpenChestObject;

	public ChestManager()
	{
		// The open count survives restarts. Registering here puts the listener in place from the
		// first Instance() call.
		mOpenTimes = PlayerSettingsManager.Instance().GetUInt(CHEST_TIMES);
		mOpenChestObject = new OpenChestObject();
		WalletManager.Instance().RegisterNotify(mOpenChestObject);
	}

	public static ChestManager Instance()
	{
		if (mInstance == null)
		{
			mInstance = new ChestManager();
		}
		return mInstance;
	}

	public virtual void ResetChestObjest()
	{
		if (mOpenChestObject != null)
		{
			mOpenChestObject.mIsOpenChest = false;
		}
	}

	public virtual uint GetOpenChestTimes()
	{
		return mOpenTimes;
	}

	public virtual void UpdateOpenChestTime()
	{
		// Increments and persists in one step, so 4 becomes 5 both in memory and in settings.
		PlayerSettingsManager.Instance().SetUInt(CHEST_TIMES, mOpenTimes = (uint)((int)mOpenTimes + 1));
	}

	public virtual void PopChest()
	{
		UipPopChest uipPopChest = (UipPopChest)Singleton<UiManager>.Instance().GetUiPage(typeof(UipPopChest));
		// Shown only when the page exists and is hidden, so repeated calls do not stack modals.
		if (uipPopChest && !uipPopChest.IsVisible())
		{
			uipPopChest.ShowModal();
		}
	}

	public virtual void ShowChestPage()
	{
		// Without the code, LoadIMSICode is started instead and no chest page is shown on this
		// call.
		if (PlayerRankerManager.Instance().IsGetCode())
		{
			if (mChestInfo != null)
			{
				ReceiveInfo(mChestInfo);
				return;
			}
			ConnectToDo connectToDo = new ConnectToDo();
			connectToDo.mToDo = delegate
			{
				RequestChest();
			};
			connectToDo.mFailToDo = delegate
			{
				FailGetChest();
			};
			LoginManager.Instance().ConnectServer(connectToDo);
		}
		else
		{
			PlayerRankerManager.Instance().LoadIMSICode();
		}
	}

	public virtual void OpenChest()
	{
		// The checks run in order: chest count first, then coins. The 20000 threshold matches
		// OPEN_CHEST_COST.
		if (PlayerInfoManager.Instance().GetChestCount() == 0)
		{
			NoChestRemind();
			return;
		}
		if (WalletManager.Instance().GetCurrMoney() < 20000L)
		{
			PurchaseRemind();
			return;
		}
		ConnectToDo connectToDo = new ConnectToDo();
		connectToDo.mToDo = delegate
		{
			RequestOpenChest();
		};
		connectToDo.mFailToDo = delegate
		{
			Process_Open_Chest_Fail();
		};
		LoginManager.Instance().ConnectServer(connectToDo);
	}

	public virtual void ReceiveInfo(G2C_GetLotteryChestInfo glci)
	{
		if (glci == null)
		{
			return;
		}
		mChestInfo = glci;
		Singleton<NetworkManager>.Instance().EndClient();
		SystemCaller.Instance().CancelLoadingDialog();
		UipChest uipChest = (UipChest)Singleton<UiManager>.Instance().GetUiPage(typeof(UipChest));
		// The info is applied only to a page that is currently hidden.
		if (uipChest && !uipChest.IsVisible())
		{
			uipChest.SetUpPage(glci.kInfo.GetInfo());
		}
	}

	public virtual void ReceiveChestReward(G2C_OpenLotteryChest olc, uint msgCode)
	{
		if (olc == null)
		{
			return;
		}
		Singleton<NetworkManager>.Instance().EndClient();
		SystemCaller.Instance().CancelLoadingDialog();
		uint code = msgCode;
		// Code 1 counts the open, applies olc.GetCoin() through ChangeMoney, deducts one chest and
		// grants the reward. Code 1003 shows the failure dialog. Any other code only ends the
		// connection and closes the loading dialog.
		if (code == 1)
		{
			UpdateOpenChestTime();
			WalletManager.Instance().ChangeMoney(olc.GetCoin());
			PlayerInfoManager.Instance().ChestAddition(-1);
			Process_Open_Chest_Result(olc);
		}
		else if (code == 1003)
		{
			Process_Open_Chest_Fail();
		}
	}

	private void NoChestRemind()
	{
		CallSysDialog callSysDialog = new CallSysDialog();
		callSysDialog.mTitle = GameMessageManager.Instance().GetString(1029);
		callSysDialog.mText = GameMessageManager.Instance().GetString(1030);
		SystemCaller.Instance().CreateWarningDialog(callSysDialog);
	}

	private void PurchaseRemind()
	{
		// Starts the exchange, then marks the open as pending so OnExchangeGoldSuccess can retry
		// OpenChest.
		WalletManager.Instance().TryExchangeGold(20000);
		if (mOpenChestObject != null)
		{
			mOpenChestObject.mIsOpenChest = true;
		}
	}

	private bool PurchaseMoney(object obj)
	{
		return false;
	}

	private void Process_Open_Chest_Result(G2C_OpenLotteryChest olc)
	{
		if (olc == null)
		{
			return;
		}
		// Item types 10001–10004 map to prop slots 1–4, 10005 to coins and 10006 to gems. Other
		// types grant nothing, but the result dialog still appears.
		int cnt = (int)olc.kAward.GetCnt();
		uint itemType = olc.kAward.GetItemType();
		if (itemType == 10005)
		{
			WalletManager.Instance().MoneyAddition(cnt);
		}
		else if (itemType == 10001)
		{
			PlayerInfoManager.Instance().PropAddition(1, cnt);
		}
		else if (itemType == 10002)
		{
			PlayerInfoManager.Instance().PropAddition(2, cnt);
		}
		else if (itemType == 10003)
		{
			PlayerInfoManager.Instance().PropAddition(3, cnt);
		}
		else if (itemType == 10004)
		{
			PlayerInfoManager.Instance().PropAddition(4, cnt);
		}
		else if (itemType == 10006)
		{
			WalletManager.Instance().GemAddition(cnt);
		}
		UipHome uipHome = (UipHome)Singleton<UiManager>.Instance().GetUiPage(typeof(UipHome));
		uipHome.ReFlashChest();
		CallSysDialog callSysDialog = new CallSysDialog();
		callSysDialog.mTitle = GameMessageManager.Instance().GetString(1034);
		callSysDialog.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1035), new string[] { olc.kAward.GetDesc() });
		callSysDialog.mOKText = GameMessageManager.Instance().GetString(1036);
		callSysDialog.mCancelText = GameMessageManager.Instance().GetString(1037);
		// Confirming calls OpenAgain, which re-runs every OpenChest check instead of opening
		// directly.
		callSysDialog.mOKCallBack = OpenAgain;
		UipOpenChest uipOpenChest = (UipOpenChest)Singleton<UiManager>.Instance().GetUiPage(typeof(UipOpenChest));
		if (uipOpenChest)
		{
			uipOpenChest.SetupDialog(callSysDialog);
		}
	}

	private bool OpenAgain(object obj)
	{
		OpenChest();
		return true;
	}

	private void Process_Open_Chest_Fail()
	{
		CallSysDialog callSysDialog = new CallSysDialog();
		callSysDialog.mTitle = GameMessageManager.Instance().GetString(1034);
		callSysDialog.mText = GameMessageManager.Instance().GetString(1038);
		callSysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
		SystemCaller.Instance().CreateWarningDialog(callSysDialog);
	}

	private void RequestOpenChest()
	{
		if (G.GameClient_GS != null)
		{
			C2G_OpenLotteryChest c2G_OpenLotteryChest = new C2G_OpenLotteryChest();
			// Sends the client's current coin total with the open request under message ID 5005.
			c2G_OpenLotteryChest.unCoin = WalletManager.Instance().GetCurrMoney();
			G.GameClient_GS.SendData(5005, c2G_OpenLotteryChest);
		}
	}

	private void RequestChest()
	{
		if (G.GameClient_GS != null)
		{
			G.GameClient_GS.SendData(5004, new C2G_GetLotteryChestInfo());
		}
	}

	private void FailGetChest()
	{
		CallSysDialog callSysDialog = new CallSysDialog();
		callSysDialog.mTitle = GameMessageManager.Instance().GetString(1132);
		callSysDialog.mText = GameMessageManager.Instance().GetString(1135);
		callSysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
		SystemCaller.Instance().CreateWarningDialog(callSysDialog);
	}

	public virtual void Main()
	{
	}
}
