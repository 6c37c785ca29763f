/*
 * Page shown before the ranking list. While visible it is registered with PlayerRankerManager, and
 * it asks the manager for info when shown. When UpdateRanker receives a winner list, the page
 * hides itself and shows the UipRankList page it looked up in OnShow, if that page exists and is
 * not already visible. Once the manager has its code, GetIMSI requests the ranking list or reports
 * a failure, depending on CheatManager.OpenRankMatch.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class UipRankMatch : UiPageIReadyGo, IRanker
{
	public UiLabel mContext;

	public UiBox mBox;

	public UiBox mBackground;

	public UiBoxButton mConfirmBtn;

	public UiLabel mRankInfo;

	private UipRankList mUipRankList;

	public UipRankMatch()
	{
	}

    public override   void CreateChild()
	{
		AddControl((UiControl) mBackground);
		AddControl((UiControl) mBox);
		AddControl((UiControl) mContext);
		AddControl((UiControl) mConfirmBtn);
        AddControl((UiControl) mRankInfo);
	}

    public override   void Init()
	{
	}

    public override   void OnShow()
	{
		PlayerRankerManager.Instance().RegisterNotify(this);

        // The rank list page is looked up again on every show.
        mUipRankList = (UipRankList)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRankList));

        PlayerRankerManager.Instance().RequestInfo();
	}

    public override   void OnHide()
	{
		PlayerRankerManager.Instance().UnRegisterNotify(this);
	}

	private bool DoButtonAction(UiControl button)
	{
		if (RuntimeServices.EqualityOperator(button, mConfirmBtn))
		{
		}
		return false;
	}

	private void doConfirm()
	{
		// A code the manager already holds goes straight to GetIMSI; otherwise the manager is
		// asked to load one.
		if (PlayerRankerManager.Instance().IsGetCode())
		{
			GetIMSI(PlayerRankerManager.Instance().GetIMSICode());
		}
		else
		{
			PlayerRankerManager.Instance().LoadIMSICode();
		}
	}

    public override   void OnButtonClick(UiButton button, int type)
	{
		UipRankMatch uipRankMatch = this;
		if (type == 0)
		{
			uipRankMatch.DoButtonAction(button);
		}
	}

    public override   void UpdateRanker(G2C_WinnerList lisr)
	{
		        // The visibility check stops repeated notifications from showing the list again.
		        if ((bool) mUipRankList && !mUipRankList.IsVisible())
			{
				Hide();
				mUipRankList.Show();
			}
	}

    public override   void GetIMSI(string str)
	{
		       // Nothing happens until the manager reports that it has the code.
		       if (PlayerRankerManager.Instance().IsGetCode())
				{
					if (CheatManager.Instance().OpenRankMatch())
					{
						PlayerRankerManager.Instance().RequestRankingList();
					}
					else
					{
						PlayerRankerManager.Instance().OnGetRankingListFail();
					}
				}
	}

    public override   void UpdateRankerText(G2C_GetRankInfo info)
	{
		if (info != null)
		{
			
		}
	}

    public override   void Main()
	{
	}
}
