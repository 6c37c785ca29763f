/*
 * Decides when to offer a single configured test-drive car while the player is inside a configured
 * range of career levels and child stages. BeginDetect counts eligible calls, GetTestCarId hands
 * out the car once that count reaches TOTAL_LOSE_TIME, and ResetTestDrive records the offered car
 * in PlayerSettingsManager so it is not offered again.
 */
using System;
using UnityEngine;
	[System.Serializable]
	public class TestDriveManager
	{
		[System.Serializable]
		private class TestDriveData
		{
			public int mFromCareerLevel;

			public int mFromCareerChild;

			public int mToCareerLevel;

			public int mToCareerChild;

			public int mTestCarId;
		}
		
		private static TestDriveManager mInstance;
		
		private  readonly string CONFIG_PATH = "config/testDriveConfig/testDriveConfig.csv";
		
		private  readonly string SAVE_KEY = "testDriveCar";
		
		private  readonly int TOTAL_LOSE_TIME = 2;

		/// <summary>
		/// Id of the last car whose test drive was consumed, persisted under SAVE_KEY; a config car
		/// equal to it is never offered.
		/// </summary>
		private int mTestDriverLock = 0;
		
		/// <summary>
		/// Set when GetTestCarId hands out the car; cleared by ResetTestDrive.
		/// </summary>
		private bool mIsNextTestDrive = false;
		
		private TestDriveManager.TestDriveData mDriveData = new TestDriveManager.TestDriveData();
		
		/// <summary>
		/// Count of eligible BeginDetect calls, kept in memory only and reset when a drive is
		/// consumed.
		/// </summary>
		private int mLoseTimes;
		
		private bool mStartDetect;

		public TestDriveManager ()
		{
			mTestDriverLock = PlayerSettingsManager.Instance().GetInt(SAVE_KEY, 0);
			LoadConfig();
		}
		
		public static TestDriveManager Instance ()
		{
			if (mInstance == null) mInstance = new TestDriveManager ();
			return mInstance;
		}
		
		public virtual void BeginDetect (CareerChildData childData)
		{
			mStartDetect = CanTestDrive(childData);
			if (mStartDetect && mDriveData.mTestCarId != mTestDriverLock) {
				mLoseTimes++;
			}
		}

		public virtual bool CanTestDrive (CareerChildData childData)
		{
			// Config child values are compared after subtracting one, and the child bounds apply
			// only at the first and last level. Example: from level 2 child 3 to level 4 child 1
			// accepts level 2 child 2, any child of level 3 and level 4 child 0, but rejects level
			// 2 child 1 and level 4 child 1.
			return mDriveData != null 
				&& childData != null 
				&& !GarageManager.Instance().IsBuyCar(mDriveData.mTestCarId) // 已拥有的车辆不发试驾
				&& mDriveData.mTestCarId != mTestDriverLock 
				&& childData.mCareerLevel >= mDriveData.mFromCareerLevel
				&& childData.mCareerLevel <= mDriveData.mToCareerLevel 
				&& (childData.mCareerLevel != mDriveData.mFromCareerLevel || childData.mChildId >= mDriveData.mFromCareerChild - 1) 
				&& (childData.mCareerLevel != mDriveData.mToCareerLevel || childData.mChildId <= mDriveData.mToCareerChild - 1);
		}

		public virtual int GetTestCarId (CareerChildData childData)
		{
			// Eligibility is checked against CareerManager's last career child, and the car is
			// returned only once mLoseTimes reaches 2; otherwise 0 is returned and detection
			// stops.
			if (mDriveData != null && CanTestDrive(CareerManager.Instance().GetLastCareerChildData()) && mLoseTimes >= TOTAL_LOSE_TIME && mDriveData.mTestCarId != mTestDriverLock) {
				mIsNextTestDrive = true;
				return mDriveData.mTestCarId;
			} else {
				mStartDetect = false;
				return 0;
			}
		}

		public virtual bool GetCurrentCanTestDrive ()
		{
			return mIsNextTestDrive && CanTestDrive(CareerManager.Instance().GetLastCareerChildData());
		}

		public virtual void ResetTestDrive ()
		{
			// Consumes the drive only if it was offered and is still eligible; locking the car id
			// makes CanTestDrive false for that car from then on.
			if (GetCurrentCanTestDrive()) {
				mIsNextTestDrive = false;
				if (mDriveData != null) {
					mTestDriverLock = mDriveData.mTestCarId;
					mLoseTimes = 0;
					PlayerSettingsManager.Instance().SetInt(SAVE_KEY, mTestDriverLock);
					if(!GarageManager.Instance().IsBuyCar(mTestDriverLock) && PlayerInfoManager.Instance().IsHighCarBag()) PlayerInfoManager.Instance().RemindCar();
				}
			}
		}

		private void LoadConfig ()
		{
			Csv csv = new Csv(CONFIG_PATH);
			// Without a readable file the range values and car id stay 0.
			if (!csv.CanRead())
				return;
			mDriveData.mFromCareerLevel = csv.ReadInt();
			mDriveData.mFromCareerChild = csv.ReadInt();
			mDriveData.mToCareerLevel = csv.ReadInt();
			mDriveData.mToCareerChild = csv.ReadInt();
			mDriveData.mTestCarId = csv.ReadInt();
			csv.Close();
			csv = null;
		}
	}
