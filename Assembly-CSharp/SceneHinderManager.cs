/*
 * Spawns, updates and removes the obstacle cars placed ahead of the host player on the track. Each
 * Update advances every car and queues the ones more than 5 units behind the main camera or really
 * dead. It clears and removes the queued cars after the loop. Every mHinderTimeInterval seconds it
 * spawns a new batch a few AI sample points ahead of the player's car AI. The tutorial spawn adds
 * a single car on demand, and ClearUp stops and destroys every car.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using System;
using System.Collections.Generic;
using CarPhy;

[Serializable]
public class SceneHinderManager : Singleton<SceneHinderManager>
{
	private const int CHECK_POINT_PASS_COUNT = 10;
	private const string PING_MIN_CHE_PATH = "PingMinChe/1400";
	
	private int mCheckPointPass = 0;
	
	private List<HinderObject> mCarHinderList;
	/// <summary>
	/// Collects the cars to remove during an Update pass, so the main list is not changed while it
	/// is being walked; it is emptied at the end of each pass.
	/// </summary>
	private List<HinderObject> mPendingDelHinderList;
	
	private float mHinderTimeInterval = 5.0f;
	private float mTimePass = 0.0f;

	public SceneHinderManager(){
		mCarHinderList = new List<HinderObject>();
		mPendingDelHinderList = new List<HinderObject>();
		mHinderTimeInterval = 5.0f; //设置障碍车出现时间
	}

	public virtual void SetHinderTimeInterval (float val)
	{
		mHinderTimeInterval = val;
	}

	public virtual void Start(){
		for(int i=0;i<mCarHinderList.Count;++i){
			mCarHinderList[i].Start();
		}
	}

	public virtual void Stop(){
		for(int i=0;i<mCarHinderList.Count;++i){
			mCarHinderList[i].Stop();
		}
	}
	
	/// <summary>
	/// Cars from separate batches can share an id, because each spawn call restarts numbering at 1;
	/// only the first match in the list is stopped.
	/// </summary>
	public virtual void ResetHinder(int id) {
		for(int i=0;i<mCarHinderList.Count;++i){
			if(mCarHinderList[i].GetID() == id){
				mCarHinderList[i].Stop();
				break;
			}
		}
	}
	
	public virtual void ClearUp() {
		//清除所有操作
		Stop();
		for(int i=0;i<mCarHinderList.Count;++i){
			mCarHinderList[i].Destroy();
		}
		
		mCarHinderList.Clear();
		mPendingDelHinderList.Clear();
	}
	
	public virtual void Update(float deltaTime) {
		//update all 
		int i = 0;
		
	
		for(i=0;i<mCarHinderList.Count;++i){
			mCarHinderList[i].Update(deltaTime);
		

			// With no main camera nothing is queued, not even dead cars.
			if(Camera.main)
			if(Camera.main.WorldToScreenPoint(mCarHinderList[i].GetPosition()).z < -5.0f
				|| mCarHinderList[i].RealDead()){
				mPendingDelHinderList.Add(mCarHinderList[i]);
				continue;
			}
	

		}

		// Clear stops both the controller and the behaviour before the car leaves the list.
		if(mPendingDelHinderList.Count > 0){
			for(i=0;i<mPendingDelHinderList.Count;++i){
				mPendingDelHinderList[i].Clear();
				if(mCarHinderList.Contains(mPendingDelHinderList[i]))
					mCarHinderList.Remove(mPendingDelHinderList[i]);
			}
			mPendingDelHinderList.Clear();
		}
		
		// Time past the interval is dropped on reset: with the default 5 seconds and 0.02-second
		// frames, a batch is due every 250 frames. The timer still resets in Gold mode, where no
		// cars are spawned.
		mTimePass += deltaTime;
		if(mTimePass >= mHinderTimeInterval){
			CreatePingMinChe();
			mTimePass = 0;
		}
		
	}
	
	public virtual void TutorialCreatePingMinChe ()
	{
		if(Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.Tutorial) return;
		
		Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
		if(RuntimeServices.EqualityOperator(level, null)) return;
		
		int cpCount = level.GetCpCount();
		
		Player player = Singleton<PlayerManager>.Instance().GetHostPlayer();
		if(player != null && ! player.GetPlayerCraft().IsFinishMatch()){
			AIBase ai = player.GetPlayerCraft().GetCarAi();
			if(ai == null) return;
			int hinderCarId = 0;
			int aimPointIndex = ai.GetSampleIndex() + 5; //场景中最近的障碍车的位置

			// Integer Random.Range(0,3) yields 0 to 2, so the path ends in 1, 2 or 3.
			GameObject go = ObjectLoader.LoadGameObject(PING_MIN_CHE_PATH + (UnityEngine.Random.Range(0,3) + 1));
			if(go){
				go.name = "TutorialAim";
				HinderObject hinderCar = new HinderObject(go.transform,++hinderCarId);
				CarPhy.CarParam cp = new CarParam();
				cp.SetMaxSpeed(30.0f);
				cp.SetSpeedPercent(1.0f);
				hinderCar.SetCarParam(cp);
				// The car starts 5 samples ahead and uses the AI's current offset, unlike the
				// random lateral offset of regular spawns.
				hinderCar.SetStartIndex(aimPointIndex, ai.GetOffset());
				hinderCar.Start();
				mCarHinderList.Add(hinderCar);
			}
		}
	}
	
	public virtual void CreatePingMinChe() {
		// Gold mode gets no obstacle cars; Tutorial, NormalSpeed and Eliminate get smaller batches
		// than other modes.
		if(Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Gold) return;
		
		Level level = Singleton<LevelManager>.Instance().GetCurrentLevel();
		if(RuntimeServices.EqualityOperator(level, null)) return;
		
		int cpCount = level.GetCpCount();
		
		Player player = Singleton<PlayerManager>.Instance().GetHostPlayer();
		// Nothing is spawned once the host craft has finished the match, or when it has no AI to
		// place cars against.
		if(player != null && ! player.GetPlayerCraft().IsFinishMatch()){

			AIBase ai = player.GetPlayerCraft().GetCarAi();
			if(ai == null) return;
			int hinderCarId = 0;
			int createCount;
			
			if(Singleton<GameCtrlManager>.Instance().GetCurMode() == EGameCtrlMode.Tutorial
                || Singleton<GameCtrlManager>.Instance().GetCurMode () == EGameCtrlMode.NormalSpeed
                || Singleton<GameCtrlManager>.Instance().GetCurMode () == EGameCtrlMode.Eliminate ){
				// Integer Random.Range excludes the upper bound, so this gives 2 or 3 cars here
				// and 3 or 4 in other modes.
				createCount = UnityEngine.Random.Range(2,4);
			}else {
				createCount = UnityEngine.Random.Range(3,5);	
			}
			
			int aimPointIndex = ai.GetSampleIndex() + 8; //场景中最近的障碍车的位置
			for (int i = 0; i < createCount; ++i) {
				//产生一个新的障碍车
				GameObject go = ObjectLoader.LoadGameObject(PING_MIN_CHE_PATH + (UnityEngine.Random.Range(0,3) + 1));
				if(go){
					HinderObject hinderCar = new HinderObject(go.transform,++hinderCarId);
					CarParam cp = new CarParam();
					cp.SetMaxSpeed(30.0f);
					cp.SetSpeedPercent(1.0f);
					hinderCar.SetCarParam(cp);
					hinderCar.SetStartIndex(aimPointIndex, new Vector3(0,0,UnityEngine.Random.Range(-7.0f,7.0f)));
					hinderCar.Start();
					
					// Spaces cars 4 samples apart and wraps around the sample list: starting at 98
					// with 100 samples gives 98, then 2, then 6.
					aimPointIndex += 4;
					aimPointIndex %= AISampleList.Instance().GetCount();
				
					mCarHinderList.Add(hinderCar);
				}
			}
		}
	}
	
	public virtual void OnNewLap () {
	}

    public virtual void Main()
    {
    }
}
