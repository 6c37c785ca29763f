/*
 * Builds and starts gold-mode matches and computes their coin rewards. A page first gets a
 * ChanllengeData from GoldChanllengeForPage. ChallengeGoldMode then ends any running match,
 * switches the control mode to Gold and starts the match with fixed lap and time settings.
 */
using System.Collections.Generic;
using System;
using System.Text;

using UnityEngine;


[Serializable]
public class GoldModeManager : Singleton<GoldModeManager>
{
	//---------constant------------------------------------
	private const string GOLD_MODE_PATH = "GoldForStart";

	public GoldModeManager() : base()
	{
	}
	
	virtual public ChanllengeData GoldChanllengeForPage(int matchType , int mapId)
	{
		CareerData cdd = QuickMatchManager.Instance().GetCareer(matchType);
		ChanllengeData cd =  new ChanllengeData();
		cd.mType = 3;
		cd.ccd = cdd.GetCareerChildData(mapId);
		cd.ccd.mIsForward = true;
		cd.ccd.mDirectorId = 4;
		cd.levelData = Singleton<LevelDataManager>.Instance().GetData(mapId);
		return cd;
	}
	
	virtual public void ChallengeGoldMode(ChanllengeData cd)
	{	
		if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying )
			Singleton<GameCtrlManager>.Instance().AbortNowMatch();
			
		Singleton<GameCtrlManager>.Instance().GetDataMainMenu().SetMode( EGameCtrlMode.Gold );
		DoGold(cd);
	}
	
	virtual public int GoldMatchResult(int getCoin)
	{
		int val = getCoin * 10;
		
		// Coins are multiplied by 10 and doubled again when the raid car is the selected car: 5
		// coins give 50, or 100 with the same car.
		return RaidManager.Instance().GetCarId() != GarageManager.Instance().GetSelectedCarId() ? val : val * 2;
	}
	
	void DoGold( ChanllengeData cd)
	{
		GameCtrlData ctrldata = new GameCtrlData();
		GoldGameData data = new GoldGameData();
		data.mTotalLap = 300;
		data.mTotalTime = 60;
		data.mCCD = cd.ccd;
		// The game data reaches the match under the key "Gold".
		ctrldata.SetObject("Gold", data);
		LevelData level = cd.levelData;
		if (!Singleton<GameCtrlManager>.Instance().BeginNewMatch( level , ctrldata ))
		{
			Debug.Log("Cant start Match-"+level.GetLevelID());
		}
	}
	
	virtual public void ShowMatchToast( CareerChildData ccd)
	{
		// A null ccd shows nothing; otherwise the toast text is always message 1161 and ccd is not
		// read.
		if (ccd == null)
			return;
		
        string content = GameMessageManager.Instance().GetString(1161);
        
        SystemCaller.Instance().CreateToast(content);
	}

	virtual public void Main()
	{
	}
	
}
