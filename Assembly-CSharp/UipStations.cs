/*
 * Ranking-station page that shows the current ranking map and car and leads the player into a
 * ranked multiplayer race. While shown, it is registered with PlayerRankerManager as an IRanker
 * and requests ranking info; UpdateRankerText then refreshes the map and car labels and shows the
 * tips dialog once. The battle button runs DoChanllenge, which requires ranking info, then the
 * ranking list, then may remind about a mobile number before GoToChallenge sets up the race. When
 * the list is missing, mReadyGoToChallenge lets UpdateRanker resume that same path.
 */
using System;

[Serializable]
public class UipStations : UiPageIReadyGo, IRanker
{
	// Controls
public UiBox mBg;
public UiBox mLeftFrame;
public UiBox mRightFrame;

public UiBox mRightFrameTitle;
public UiLabel mRightTitleTxt;
public UiLabel mCarNameTxt;

public UiBox mLeftInfo1;
public UiButton mLeftInfoBtn1;
public UiBox mLeftInfo2;
public UiButton mLeftInfoBtn2;
public UiBox mLeftInfo3;
public UiButton mLeftInfoBtn3;

public UiBox mCarInfo;
public UiBoxButton mBattleBtn;
public UiBoxButton mRankBtn;
public UiBox mMapBox;
private bool mReadyGoToChallenge = false;
/// <summary>
/// Set once the mobile-number reminder has been shown; OnShow clears it, so the reminder appears at
/// most once per showing and a second battle press goes on to the race.
/// </summary>
private bool isRemindMobile = false;
public override void  CreateChild (){
		AddControl(mBg);
		AddControl(mLeftFrame);
		AddControl(mRightFrame);
		AddControl(mBattleBtn);
		AddControl(mRankBtn);
		AddControl(mLeftInfo1);
		AddControl(mLeftInfoBtn1);
		AddControl(mLeftInfo2);
		AddControl(mLeftInfoBtn2);
		AddControl(mLeftInfo3);
		AddControl(mLeftInfoBtn3);
		AddControl(mCarInfo);
		AddControl(mRightFrameTitle);
		AddControl(mRightTitleTxt);
		AddControl(mCarNameTxt);
		AddControl(mBattleBtn);
		AddControl(mRankBtn);
		AddControl(mMapBox);
	}
public override void  Init (){

	}
public override void  OnShow (){
		isRemindMobile = false;
		// Registration comes before the request so the page is listening when results come back;
		// OnHide unregisters to stop callbacks while hidden.
		PlayerRankerManager.Instance().RegisterNotify(this);
		PlayerRankerManager.Instance().RequestInfo();
	}
public override void  OnHide (){
		PlayerRankerManager.Instance().UnRegisterNotify(this);
	}
private bool  DoButtonAction (UiControl button){
		if(button == mBattleBtn){
			DoChanllenge();	
		} else if(button == mRankBtn){
			Hide();
			Singleton<UiManager>.Instance().ShowNextPage(GetType(),"UipRankList");
		} else if(button == mLeftInfoBtn1) {
			ShowRankTipMsg();
		} else if(button == mLeftInfoBtn2) {
			UipWinnerList page = (UipWinnerList)Singleton<UiManager>.Instance().GetUiPage(typeof(UipWinnerList));
		if(page)
			page.ShowModal();
			
		} else if(button == mLeftInfoBtn3) {
			Hide();
			
			// The ranking car is selected only around the ShowNextPage call, and the player's own
			// car id is restored right after, with neither change saved; a ranking car id of 0
			// opens the shop with the player's own selection.
			int carID = GarageManager.Instance().GetSelectedCarId();
			int rankingCarID = (int)PlayerRankerManager.Instance().GetCarId();
			if(rankingCarID != 0){
				GarageManager.Instance().SetSelectedCarIdWithoutSaving(rankingCarID);
				Singleton<UiManager>.Instance().ShowNextPage(GetType(),"UipCarShop");
				GarageManager.Instance().SetSelectedCarIdWithoutSaving(carID);
			}
			else
				Singleton<UiManager>.Instance().ShowNextPage(GetType(),"UipCarShop");
		}
		return false;
	}
private void  ShowRankTipMsg (){
		UipRankTips page = (UipRankTips)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRankTips));
		if(page)
			page.ShowModal();
	}
public override void  DoChanllenge (){

		
		if(PlayerRankerManager.Instance().IsGotRankingInfo())
		{
		if(PlayerRankerManager.Instance().IsGotRankingList ())
			{
			if(!isRemindMobile && string.IsNullOrEmpty(PlayerRankerManager.Instance().GetUserMobileNum())) {
				isRemindMobile = true;
				UipRecordUserInfo page = (UipRecordUserInfo)Singleton<UiManager>.Instance().GetUiPage(typeof(UipRecordUserInfo));
			
				if(page){
					page.RefreshMask();
					page.ShowModal();
				}
			} else
				GoToChallenge();
		} else {
			PlayerRankerManager.Instance().RequestRankingList();
			// UpdateRanker clears this flag when it acts on it, so only the pending request
			// calls DoChanllenge again.
			mReadyGoToChallenge = true;
			}
		} else {
			CallSysDialog callSysDialog = new CallSysDialog();
			callSysDialog.mTitle = GameMessageManager.Instance().GetString(1132);
			callSysDialog.mText = GameMessageManager.Instance().GetString(1201);
			callSysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
			// Pressing OK on the warning asks for ranking info again through RequestRankInfo.
			callSysDialog.mOKCallBack = RequestRankInfo;
			
			SystemCaller.Instance().CreateWarningDialog(callSysDialog);
		}
	}

private void  FlushRankingMap (){
		uint mapID = PlayerRankerManager.Instance().GetMapId();
		uint kindID = PlayerRankerManager.Instance().GetKindId();
			
		LevelData data = Singleton<LevelDataManager>.Instance().GetData((int)mapID);
		// Without level data for the ranking map nothing is updated, so the map texture and title
		// keep their previous contents.
		if(data == null)
			return;
		
		mMapBox.SetTexture(data.GetMapTexture());
		CareerData careerData = QuickMatchManager.Instance().GetCareer((int)kindID);
		if(careerData != null)
		{
			CareerChildData careerChild = careerData.GetCareerChildData((int)mapID);
			// The title shows the map name without its first two characters, and only when both
			// the career and its child entry exist.
			if(careerChild != null)
				mRightTitleTxt.SetText(careerChild.mMapName.Substring(2));
		}
	}
private void  FlushRankingCar (){
		uint carID = PlayerRankerManager.Instance().GetCarId();
			
		CraftData data = Singleton<CraftDataManager>.Instance().GetData((int)carID);
		// An unknown car id leaves the car name label unchanged.
		if(data == null)
			return;
		
		mCarNameTxt.SetText(data.GetDisplayName());
	}
private bool  RequestRankInfo (object obj){
		PlayerRankerManager.Instance().RequestInfo();
		return true;
	}
private void  GoToChallenge (){
		
		// Uses the IMSI code if it is already available, otherwise asks for it to be loaded; the
		// race setup below runs in both cases.
		if(PlayerRankerManager.Instance().IsGetCode())
			GetIMSI(PlayerRankerManager.Instance().GetIMSICode());
		else
			PlayerRankerManager.Instance().LoadIMSICode();
		
		ChanllengeData data = new ChanllengeData();
		data.mType = RaceType.MULTIPLAYER;
		Singleton<RaceReadyManager>.Instance().SetChanllengeData(data);
		
		Hide();
		Singleton<UiManager>.Instance().ShowNextPage(GetType(),"UipRaceReady");
	}
public override void  OnButtonClick (UiButton button,int type ){
		if(type == 0)
			DoButtonAction(button);
	}
public override void  UpdateRanker (G2C_TopList lisr){
		// The list argument is not read; this only resumes a challenge left pending by
		// DoChanllenge.
		if(mReadyGoToChallenge){
			mReadyGoToChallenge = false;
			DoChanllenge();
		}
	}
public override void  UpdateWinnerList (G2C_WinnerList lisr){

	}
public override void  GetIMSI (string str){
		
		if(PlayerRankerManager.Instance().IsGetCode() && CheatManager.Instance().OpenRankMatch())
		{
			
		}
	}
public override void  UpdateRankerText (G2C_GetRankInfo info){

		FlushRankingMap();
		FlushRankingCar();
		
		// The reminder flag is kept in PlayerRankerManager, so once it is set the tips dialog does
		// not reappear on later showings of this page.
		if(!PlayerRankerManager.Instance().GetIsRemindTipMsg()){
			ShowRankTipMsg();
			PlayerRankerManager.Instance().SetIsRemindTipMsg(true);
		}
	}
public override void  UpdateRankScore (int result){
	}
public override void  Main (){

	}
}
