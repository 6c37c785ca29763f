/*
 * Shows the raid screen. OnShow registers with RaidManager and requests raid info, and
 * UpdateRaidState refreshes the countdown, map picture, map name and car name from the reply.
 * While the page is shown, Tick polls RaidManager's remaining time every half second. The Go On
 * button opens race ready with a GoldModeManager challenge once the countdown has run out and a
 * map is set. The car button offers to buy or select the raid's car through system dialogs.
 */
using UnityEngine;
using System;

[Serializable]
public class UipRaid : UiPage, IRaidMatch, IWallet,IPropertyUpdate, ITutorial
{
	public UiBox mBackground;
	public UiBox mLeftFrameBg;
	public UiBox mLeftFrameBg2;
	public UiBox mLeftFrameBg3;
	public UiBox mLeftFrameBg4;
	public UiBox mLeftFrameBg5;
	
	public UiBox mRightFrameBg;
	public UiBox mRightFrameBg2;
	
	public UiLabel mMapName;
	public UiBox mMap;
	
	public UiTimeCount mCountDown;
	public UiLabel mCarNameTxt;
	public UiButton mCarBtn;
	
	public UiBoxButton mGoOnBtn;
	
	/// <summary>
	/// Seconds since Tick last polled the countdown; reset to 0 after each poll.
	/// </summary>
	private float mCheckTimePass;
	
	public UipRaid()
	{
	}
	
	public override void CreateChild()
	{
		AddControl(mBackground);
		
		AddControl(mLeftFrameBg);
		AddControl(mLeftFrameBg2);
		AddControl(mLeftFrameBg3);
		AddControl(mLeftFrameBg4);
		AddControl(mLeftFrameBg5);
		AddControl(mRightFrameBg);
		AddControl(mRightFrameBg2);
	
		AddControl(mMapName);
		AddControl(mMap);
		AddControl(mCountDown);
		AddControl(mCarNameTxt);
		AddControl(mCarBtn);
		AddControl(mGoOnBtn);
	}
	
	public override void Init ()
	{
	}
	
	public override void OnShow()
	{
	// Registering before the request lets an UpdateRaidState reply reach this page.
	RaidManager.Instance().RegisterNotify(this);
	RaidManager.Instance().PageRequestRaidInfo();
	
	if (true == PlayerInfoManager.Instance().GetIsFirstInGame())
	{
		TutorialMaskManager.Instance().RegisterNotify(this);
	}
	
	PlayerInfoManager.Instance().RegisterNotify(this);	
	WalletManager.Instance().RegisterNotify(this);
	
	}
	
	/// <summary>
	/// Tutorial unregistration uses the same first-game check as the registration in OnShow.
	/// </summary>
	public override void OnHide()
	{
		if (true == PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			TutorialMaskManager.Instance().UnRegisterNotify(this);
		}
		
		PlayerInfoManager.Instance().UnRegisterNotify(this);
		WalletManager.Instance().UnRegisterNotify(this);
		
		RaidManager.Instance().UnRegisterNotify(this);
	}
	
	protected override void OnPageDestroy()
	{
	}
	
	protected override void Tick(float deltaTime)
	{
	// Throttles the polling: at 60 frames a second, about 30 frames pass between polls. Once the
	// shown countdown reaches 0 or below, it is no longer refreshed here; only ReFlashCountDown
	// can set it again.
	mCheckTimePass += deltaTime;
	if(mCheckTimePass < 0.5f)
	{
	return;
	}
	
	float rt = mCountDown.GetTime();
	if(rt<=0)
	{
	}
	else
	{
	float time = RaidManager.Instance().GetRemainTime();
	mCountDown.SetTime(time);
	}
	
	mCheckTimePass = 0;
	return;
	}
	
	public override void ReFlashCarName()
	{
		// A car id missing from CraftDataManager clears the label instead of keeping the previous
		// name.
		uint updatecarid = (uint)RaidManager.Instance().GetCarId();
		CraftData updatecarible;
		updatecarible = Singleton<CraftDataManager>.Instance().GetData((int)updatecarid);
		if(null == updatecarible)
		{
			mCarNameTxt.SetText(string.Empty);
			return;
		}

		mCarNameTxt.SetText(updatecarible.GetDisplayName());
	}
	
	public override void ReFlashMap()
	{
	int id = RaidManager.Instance().GetMapId();
	LevelData map = (LevelData)Singleton<LevelDataManager>.Instance().GetData(id);
	if(null != map)
	{
	mMap.SetTexture(map.GetMapTexture());
	}
	
	int kind = RaidManager.Instance().GetKindId();
	// The map id from RaidManager is also the key for the child inside the career chosen by the
	// kind id.
	CareerData car = (CareerData)QuickMatchManager.Instance().GetCareer(kind);
	if(null!=car)
	{
	CareerChildData child = car.GetCareerChildData(id);
	if(null != child)
	{
	string name = child.mMapName;
	
	// Drops the first two characters of mMapName, so a 7-character name shows only its last 5.
	mMapName.SetText(name.Substring(2));
	}
	}
	}
	
	public override void ReFlashCountDown(float time)
	{
	mCountDown.SetTime(time);
	}
	
	private bool DoButtonAction(UiControl button)
	{
		if(button == mGoOnBtn)
		{
			GoToReady();
		}
		else if(button == mCarBtn)
		{
			CheckCar();
		}
		
		return false;
	}
	
	private void CheckCar()
	{
		CallSysDialog dialog =null;
		// Id 0 means there is no raid car, and a toast is shown. An owned car that is already
		// selected only gets a warning, an owned car that is not selected offers OnSetupCar, and
		// an unowned car offers OnBuyCar.
		uint carid = (uint)RaidManager.Instance().GetCarId();
		if(carid>0)
		{
			// An id missing from the data table shows no dialog.
			CraftData crafeData = Singleton<CraftDataManager>.Instance().GetData((int)carid);
			if(null == crafeData)
			{
				return;
			}
			if(GarageManager.Instance().IsBuyCar((int)carid))
			{
				if(carid==(uint)GarageManager.Instance().GetSelectedCarId())
				{
					dialog = new CallSysDialog();
					dialog.mTitle = GameMessageManager.Instance().GetString(1132);
					dialog.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1155), new string[]{crafeData.mDisplayName});
					dialog.mOKText = GameMessageManager.Instance().GetString(1020);
					SystemCaller.Instance().CreateWarningDialog(dialog);
				}
				else
				{
					dialog = new CallSysDialog();
					dialog.mTitle = GameMessageManager.Instance().GetString(1132);
					dialog.mOKText = GameMessageManager.Instance().GetString(1153);
					dialog.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1157), new string[]{crafeData.mDisplayName});
					dialog.mCancelText = GameMessageManager.Instance().GetString(1066);
					dialog.mOKCallBack = OnSetupCar;
					SystemCaller.Instance().CreateSysDialog(dialog);
				}
			}
			else
			{
				dialog = new CallSysDialog();
					dialog.mTitle = GameMessageManager.Instance().GetString(1132);
					dialog.mOKText = GameMessageManager.Instance().GetString(1020);
					dialog.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1156), new string[]{crafeData.mDisplayName});
					dialog.mCancelText = GameMessageManager.Instance().GetString(1066);
					dialog.mOKCallBack = OnBuyCar;
					SystemCaller.Instance().CreateSysDialog(dialog);
			}
		}
		else
		{
			SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1151));
		}
	}
	
	/// <summary>
	/// Opens the car shop on the raid car when UiManager returns that page.
	/// </summary>
	private bool OnBuyCar(object obj)
	{
		UipCarShop page = (UipCarShop)Singleton<UiManager>.Instance().GetNextPage(this.GetType(),"UipCarShop");
		if(page)
    	{
    		Singleton<UiManager>.Instance().ShowNextPage(this.GetType(),typeof(UipCarShop));
    		page.ShowCar(RaidManager.Instance().GetCarId());
    	}
    	
    	return true;
	}
	
	/// <summary>
	/// Makes the raid car the garage's selected car and confirms with a toast.
	/// </summary>
	private bool OnSetupCar(object obj)
	{
    	GarageManager.Instance().SetSelectedCarId(RaidManager.Instance().GetCarId());
    	SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1154));
		return true;
	}
	
	private void GoToReady()
	{
	int id = RaidManager.Instance().GetMapId();
	int kind = RaidManager.Instance().GetKindId();
	
	CallSysDialog dialog =null;
	// Racing is refused while the countdown is above 0 and when the map id is 0; each case shows a
	// warning and returns.
	if (mCountDown.GetTime() > 0)
	{
		dialog = new CallSysDialog();
		dialog.mTitle = GameMessageManager.Instance().GetString(1132);
    	dialog.mText = GameMessageManager.Instance().GetString(1152);
    	dialog.mOKText = GameMessageManager.Instance().GetString(1020);
    	SystemCaller.Instance().CreateWarningDialog(dialog);
    
	return;
	}

	if(0 == id)
	{
		dialog = new CallSysDialog();
		dialog.mTitle = GameMessageManager.Instance().GetString(1132);
    	dialog.mText = GameMessageManager.Instance().GetString(1151);
    	dialog.mOKText = GameMessageManager.Instance().GetString(1020);
    	SystemCaller.Instance().CreateWarningDialog(dialog);
    
		return;
	}
	
	// The challenge is built from the kind and map id and is stored in RaceReadyManager only when
	// the ready page is found, just before that page is shown.
	ChanllengeData chanllenge = Singleton<GoldModeManager>.Instance().GoldChanllengeForPage(kind,id);
	UipRaceReady page = (UipRaceReady)Singleton<UiManager>.Instance().GetNextPage(this.GetType(),"UipRaceReady");
		if(page)
		{
			Singleton<RaceReadyManager>.Instance().SetChanllengeData(chanllenge);
			Singleton<UiManager>.Instance().ShowNextPage(this.GetType(),typeof(UipRaceReady));
		}
	}
	
	public override void  OnButtonClick(UiButton button, int type)
	{
	
	}
	
	/// <summary>
	/// Buttons act on release with type 0; OnButtonClick does nothing on this page.
	/// </summary>
	public override void OnButtonUp(UiButton button, int type)
	{
		if(0 == type)
		{
			DoButtonAction(button);
		}
	}
	
	public override void  OnTutorialAction(int step)
	{
	     if (true == PlayerInfoManager.Instance().GetIsFirstInGame())
        {
        }
	}
	
	public override void OnChangeProperty(int propType, int count)
    	{
    	}

	public override void OnChangeWallet(int curValue)
	{
	}
	
	public override void OnChangeGem(int curValue)
	{
	}
	
	public override void OnExchangeGoldSuccess(int curValue)
	{
	}
		
	public override void OnExchangeGoldFail()
	{
	}
	
	public override void UpdateRaidState(G2C_GetRaidInfo info, uint msgCode)
	{
	// Codes 1 and 1009 take the remaining time from the message, and 1007 sets it to 0. All three
	// then refresh the map and car name; any other code changes nothing.
	switch(msgCode)
	{
	case 1u:
	ReFlashCountDown(info.GetRaidRemainTime());
	ReFlashMap();
	ReFlashCarName();
	break;
	case 1007u:
	ReFlashCountDown(0);
	ReFlashMap();
	ReFlashCarName();
	break;
	case 1009u:
	ReFlashCountDown(info.GetRaidRemainTime());
	ReFlashMap();
	ReFlashCarName();
	break;
	}
	
	}
	
	public override void OnCountDownFinished()
	{
	}
	
	public override void Main()
	{
	}
}
