/*
 * Keeps a daily bag of tasks drawn from an XML config, tracks their progress and state, persists
 * them through PlayerSettingsManager, and notifies registered ITask listeners. Initialize loads
 * the configs and the last draw date, then either restores the saved bag (same date) or draws a
 * new one. Progress arrives through OnSyncTaskData, which finishes unlocked tasks that reach their
 * total; OnTaskAccepted pays rewards and unlocks the next task in the chain. Update polls the
 * clock every half second and redraws the bag once the local date changes. Listener calls are
 * bracketed by BeginNotify/EndNotify so that removals made during a callback are deferred.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
	[System.Serializable]
	public class TaskManager
	{
		private static  TaskManager mInstance;
		
		/// <summary>
		/// PlayerSettingsManager key holding the serialized bag as id,state,finishCnt entries
		/// separated by '|'.
		/// </summary>
		private  readonly string TASK_DATA_KEY = "TaskData";
		/// <summary>
		/// Key holding the date of the last draw, stored as year|month|day.
		/// </summary>
		private  readonly string TASK_RND_YEAR_MOON_DAY = "TaskRandomTime";
		private  readonly string TASK_CFG_PATH = "config/TaskSys/TaskCfg";
		private  readonly int ONE_DAY_SECONDS = 86400; // 24*60*60=86400

		protected Dictionary<uint, TaskCfg> mTaskCfgDic = new Dictionary<uint, TaskCfg>();		// 任务列表
		
		/// <summary>
		/// Rebuilt by RandomTaskBag or restored by LoadTask, and written out by SaveTask after each
		/// change.
		/// </summary>
		protected Dictionary<uint, Task> mPlayerTaskBag = new Dictionary<uint, Task>();  	// 玩家随机任务列表

		protected List<ITask> mNotifyList = new List<ITask>();
		/// <summary>
		/// Listeners whose unregistration arrived while mLockNotify was set; EndNotify removes them
		/// from mNotifyList.
		/// </summary>
		protected List<ITask> mPendingDelList = new List<ITask>();
		protected bool mLockNotify = false;

		/// <summary>
		/// Seconds left until local midnight, refreshed by InitTaskBag and Update.
		/// </summary>
		protected float mTaskTimeLeft;

		/// <summary>
		/// Starts at 0.5 so the first Update with any positive delta runs the check at once.
		/// </summary>
		protected float mCheckTimePass = 0.5F;		// 定时检测任务当前时间  每0.5s
		/// <summary>
		/// 上次随机任务的年月日
		/// 配合update，定时检测是否已经进入下一个日期，
		/// 如果跨进第二天，重新随机任务
		/// </summary>
		protected int mRndTime_Year = 1970;
		protected int mRndTime_Month = 1;
		protected int mRndTime_Day = 1;
		protected bool mCheckTaskIsFinished = false; 	// 检测任务是否已经完成，是否可以更新任务界面
		
		public TaskManager () { }

		public static TaskManager Instance()
		{
			if (mInstance == null)
				mInstance = new TaskManager();
			return mInstance;
		}

		// 初始化TaskManager
		public virtual void Initialize()
		{
			// Order matters: configs must be loaded before any task is created from them, the
			// saved date decides in InitTaskBag whether to restore or redraw, and the collector is
			// initialized before a redraw clears its data.
			LoadTaskCfg();      // 加载任务
			LoadRandomTime();   // 加载任务上次随机的时间
			TaskDataCollector.Instance().Initialize(); // 初始化任务数据收集器
			InitTaskBag();      // 初始化任务背包
		}

        /// <summary>
        /// 管理者向类里注册该事件器，以后类对象的某些操作影响到此事件，需要通知该管理者
        /// </summary>
        /// <param name="notify"></param>
        public virtual void RegisterNotify (ITask notify)
        {
            // Duplicates are ignored, so a listener is called once per notification. A listener
            // added during a notification is appended and, because the loops re-read Count, is
            // called in that same pass.
            if (!mNotifyList.Contains (notify))
                mNotifyList.Add (notify);
        }
        /// <summary>
        /// 管理者向类里注销该事务通知器
        /// 将该事件从list里移除，以后就不需要管理者操心该事件了
        /// </summary>
        /// <param name="notify"></param>
        public virtual void UnRegisterNotify (ITask notify)
        {
            // While a notification loop runs, removal is deferred to mPendingDelList so the
            // indexes of the running for-loop do not shift and skip a listener.
            if (!mLockNotify)
            {
                if (mNotifyList.Contains (notify))
                    mNotifyList.Remove (notify);
            }
            else
            {
                if (!mPendingDelList.Contains (notify))
                    mPendingDelList.Add (notify);
            }
        }

		/// <summary>
		/// 获取任务配置
		/// </summary>
		/// <returns>The task cfg.</returns>
		/// <param name="id">Identifier.</param>
		public virtual TaskCfg GetTaskCfg(uint id)
		{
			if (!mTaskCfgDic.ContainsKey(id)) 
				return null; 
			return mTaskCfgDic[id];
		}

		/// <summary>
		/// 通过类型查找任务
		/// </summary>
		/// <returns>The task cfg by type.</returns>
		/// <param name="type">任务类型：出国，金币</param>
		public virtual TaskCfg GetTaskCfgByType(ETaskDataType type)
		{
			// Returns the first match in dictionary enumeration order, or null; RandomTaskBag uses
			// it to find the DT_Special_FTT task.
			foreach (TaskCfg taskCfg in mTaskCfgDic.Values)
			{
				if (taskCfg != null && taskCfg.mType == (uint)type)
					return taskCfg;
			}
			return null;
		}
		
		/// <summary>
		/// 获取任务信息
		/// </summary>
		/// <returns>The task from bag.</returns>
		/// <param name="id">Identifier.</param>
		public virtual Task GetTaskFromBag(uint id)
		{
			if (!mPlayerTaskBag.ContainsKey(id)) 
				return null; 
			return mPlayerTaskBag[id];
		}

		/// <summary>
		/// 同步任务数据
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="key">Key.</param>
		/// <param name="data">Data.</param>
		public virtual void OnSyncTaskData(ETaskDataType type, uint key, uint data)
		{
			// Every bag task with matching type and key gets its count overwritten with data, not
			// added to. Example: total 3, data 3 and state Unlock finishes the task; the same data
			// on a locked task only updates the count.
			foreach (uint id in mPlayerTaskBag.Keys)
			{
				Task task=mPlayerTaskBag[id];
				if (task.mType == type && task.mKey == key)
				{
					task.mFinishCnt = data;
					if (task.mFinishCnt >= task.mTotalCnt && task.mState == ETaskState.State_Unlock)
					{
						OnTaskFinished(id);
					}
				}
			}
			// Saves even when no task matched.
			SaveTask();
		}
		/// <summary>
		/// 任务完成
		/// </summary>
		/// <param name="id">Identifier.</param>
		public virtual void OnTaskFinished(uint id)
		{
			TaskCfg taskCfg = GetTaskCfg(id);
			Task task = GetTaskFromBag(id);
			// Requires both a config and a bag entry; otherwise nothing changes and no listener is
			// called.
			if (task == null || taskCfg == null) return;
			
			task.mState = ETaskState.State_Finish;
			// Reports the finish to TaskDataCollector under DT_Special_FTT, the type whose task
			// LoadTask and RandomTaskBag cap at the number of other tasks in the bag.
			TaskDataCollector.Instance().IncAndSynTaskData(ETaskDataType.DT_Special_FTT, 1, 1);

			// Stays set until ResetPopTaskUI or PopTaskUI clears it; CheckIFPopTaskUI reads it.
			mCheckTaskIsFinished = true;

			BeginNotify(); // 锁住，防止在通知过程当中，出现移除任务通知类，影响了按list循环遍历顺序。
			for (int i = 0; i < mNotifyList.Count; i++)
			{
				mNotifyList[i].OnTaskFinished(id);
			}
			EndNotify();
		}

		/// <summary>
		/// 任务完成，领取任务奖励
		/// </summary>
		/// <param name="id">Identifier.</param>
		public virtual void OnTaskAccepted(uint id)
		{
			Task task = GetTaskFromBag(id);
			TaskCfg taskCfg = GetTaskCfg(id);

			if (task == null || taskCfg == null) 
				return;

            // Rewards are doubled when WalletManager.CanFristPurchase returns false. Example:
            // mGoldReward 150 pays 300 gold in that case, 150 otherwise.
            float mMultiple = !WalletManager.Instance().CanFristPurchase() ? 2f : 1f;
			
			task.mState = ETaskState.State_Accepted;
			// 任务奖励
			WalletManager.Instance().MoneyAddition((int)((int)taskCfg.mGoldReward * mMultiple));
			WalletManager.Instance().GemAddition((int)((int)taskCfg.mDiamondReward * mMultiple));

			// 初始化下一个任务
			Task nextTask = GetTaskFromBag(taskCfg.mNextTaskID);
			// Unlocking the next chained task and re-syncing its own stored count finishes it at
			// once if progress made while it was locked already meets its total. OnSyncTaskData
			// saves, so the else branch saves only when there is no next task; listeners get
			// OnTaskFinished for the next task before OnTaskAccepted for this one.
			if (nextTask != null)
			{
				nextTask.mState = ETaskState.State_Unlock;
				OnSyncTaskData(nextTask.mType, nextTask.mKey, nextTask.mFinishCnt);
			}
			else
			{
				SaveTask();
			}

			BeginNotify(); // 锁住，防止在通知过程当中，出现移除任务通知类，影响了按list循环遍历顺序。
			for (int i = 0; i < mNotifyList.Count; i++)
			{
				mNotifyList[i].OnTaskAccepted(id);
			}
			EndNotify();
		}

		/// <returns>The task cfg dic.</returns>
		public virtual Dictionary<uint, TaskCfg> GetTaskCfgDic()
		{
			return mTaskCfgDic;
		}

		/// <returns>The task dic.</returns>
		public virtual Dictionary<uint, Task> GetTaskDic()
		{
			return mPlayerTaskBag;
		}

		public virtual void SaveTask()
		{
			// Entries are id,state,finishCnt joined by '|', with the state as its numeric enum
			// value, and the trailing '|' is removed. Example: tasks 3 (state 1, count 2) and 7
			// (state 0, count 0) give "3,1,2|7,0,0"; an empty bag stores an empty byte array.
			string saveStr = string.Empty;
			foreach (Task task in mPlayerTaskBag.Values)
			{
				if (task == null)
					continue;
				uint taskState = (uint)task.mState;
				// example: taskid, state, finishCnt;
				saveStr = saveStr + (task.mID + ",");
				saveStr = saveStr + (taskState + ",");
				saveStr = saveStr + (task.mFinishCnt + "|");
			}
			if (saveStr.Length > 0)
				saveStr = saveStr.Remove (checked(saveStr.Length-1));
			PlayerSettingsManager.Instance().SetByteArray (TASK_DATA_KEY, System.Text.Encoding.Default.GetBytes (saveStr));
		}
		/// <summary>
		/// PlayerSettingsManager 加载关于任务的配置
		/// 
		/// 格式：taskid, state, finishCnt
		/// </summary>
		public virtual void LoadTask()
		{
			// Returns without changes when nothing is stored. Adds to the existing bag rather than
			// clearing it; it is only called from InitTaskBag.
			byte[] taskBytes = PlayerSettingsManager.Instance ().GetByteArray (TASK_DATA_KEY);
			if (taskBytes == null)
				return;
			string taskStr = System.Text.Encoding.Default.GetString (taskBytes);
			string[] taskCfgS = taskStr.Split ("|" [0]);
			string[] taskInfo;
			for (int i = 0; i < taskCfgS.Length; i++)
			{
				// Entries with fewer than three fields are skipped; non-numeric fields make
				// Convert.ToUInt32 throw.
				taskInfo = taskCfgS [i].Split ("," [0]);
				if (taskInfo.Length < 3) {
					continue;
				}
				uint tid = System.Convert.ToUInt32 (taskInfo [0]);
				uint state = System.Convert.ToUInt32 (taskInfo [1]);
				uint cnt = System.Convert.ToUInt32 (taskInfo [2]);
				// Saved ids with no matching config yield null and are dropped; the saved state
				// and count replace the config defaults.
				Task task = this.CreateTaskByCfg (this.GetTaskCfg (tid));
				if (task != null) {
					task.mState = (ETaskState)state;
					task.mFinishCnt = cnt;
					mPlayerTaskBag.Add (task.mID, task);
				}
			}
			// Caps the DT_Special_FTT task's total at the number of other tasks in the restored
			// bag, matching the cap applied when drawing. Example: total 5 with four tasks in the
			// bag becomes 3.
			foreach (Task t in mPlayerTaskBag.Values)
			{
				if (t != null && t.mType == ETaskDataType.DT_Special_FTT)
					t.mTotalCnt = (uint)UnityEngine.Mathf.Min(t.mTotalCnt, mPlayerTaskBag.Count - 1);
			}
		}

		/// <summary>
		/// 保存 - 任务随机时间
		/// </summary>
		public virtual void SaveRandomTime()
		{
			string saveStr = string.Empty;
			// Stamps the current local date so isRandomToday returns true until the date changes.
			mRndTime_Year = System.DateTime.Now.Year;
			mRndTime_Month = System.DateTime.Now.Month;
			mRndTime_Day = System.DateTime.Now.Day;
			
			saveStr = saveStr + (mRndTime_Year.ToString () + "|");
			saveStr = saveStr + (mRndTime_Month.ToString () + "|");
			saveStr = saveStr + mRndTime_Day.ToString ();
			PlayerSettingsManager.Instance().SetByteArray (TASK_RND_YEAR_MOON_DAY, System.Text.Encoding.Default.GetBytes (saveStr));
		}

		/// <summary>
		/// 加载 - 任务随机时间
		/// </summary>
		public virtual void LoadRandomTime()
		{
			byte[] taskBytes = PlayerSettingsManager.Instance ().GetByteArray (TASK_RND_YEAR_MOON_DAY);
			if (taskBytes == null)
				return;
			string taskStr = System.Text.Encoding.Default.GetString (taskBytes);
			string[] taskCfgS = taskStr.Split ("|" [0]);
			// With fewer than three parts the fields keep their previous values.
			if (taskCfgS.Length >= 3) {
				mRndTime_Year = System.Convert.ToInt32(taskCfgS [0]);
				mRndTime_Month = System.Convert.ToInt32(taskCfgS [1]);
				mRndTime_Day = System.Convert.ToInt32(taskCfgS [2]);
			}
		}

		/// <summary>
		/// 判断当前任务是否随机（每天12点则开始随机）
		/// </summary>
		/// <returns>The random today.</returns>
		public virtual bool isRandomToday()
		{
			// Compares only the calendar date of the local clock, so it turns false right after
			// local midnight.
			return System.DateTime.Now.Year == mRndTime_Year && 
				System.DateTime.Now.Month == mRndTime_Month &&
					System.DateTime.Now.Day == mRndTime_Day;
		}

		/// <summary>
		/// 获取已经完成的任务数
		/// </summary>
		/// <returns>The finish task cnt.</returns>
		public virtual uint GetFinishTaskCnt()
		{
			uint cnt = 0;
			foreach (Task task in mPlayerTaskBag.Values)
			{
				if (task == null)
					continue;
				// Counts both finished and already rewarded tasks; GetCanAcceptCnt counts only
				// State_Finish.
				if (task.mState == ETaskState.State_Finish || task.mState == ETaskState.State_Accepted)
					cnt = (uint)(cnt + 1);
			}
			return cnt;
		}
		/// <returns>The task cnt.</returns>
		public virtual uint GetTotalTaskCnt()
		{
			return (uint)mPlayerTaskBag.Count;
		}

		/// <summary>
		/// 获取可领取的任务数
		/// </summary>
		/// <returns>The can accept cnt.</returns>
		public virtual uint GetCanAcceptCnt()
		{
			uint cnt = 0;  // 可领数目
			foreach (Task task in mPlayerTaskBag.Values)
			{
				if (task == null)
					continue;
				if (task.mState == ETaskState.State_Finish) // 已完成，但是没有领取奖励
					cnt = (uint)(cnt + 1);
			}
			return cnt;
		}

		/// <summary>
		/// 获取任务剩余时间
		/// </summary>
		/// <returns>The task time left.</returns>
		public virtual int GetTaskTimeLeft()
		{
			return (int) mTaskTimeLeft;
		}

		/// <summary>
		/// 任务更新
		/// </summary>
		/// <param name="deltaTime">Delta time.</param>
		public virtual void Update(float deltaTime)
		{
			mCheckTimePass += deltaTime;
			
			if (mCheckTimePass > 0.5F) 
			{
				// Seconds since local midnight subtracted from one day. Example: at 18:00, 64800
				// seconds have passed, leaving 21600.
				mTaskTimeLeft = ONE_DAY_SECONDS - (float)System.DateTime.Now.Subtract(System.DateTime.Today).TotalSeconds;
				
				// 对当前系统的年月日进行判断，如相同，任务列表保持不变
				// 如果不同，系统跨天，重新随机某些任务出来
				if (!isRandomToday())
				{
					// 重新随机
					RandomTaskBag();
					// RandomTaskBag has stamped today's date through SaveRandomTime, so this
					// redraw and OnTaskOverDue run once per date change rather than every half
					// second.
					BeginNotify(); // 锁住，防止在通知过程当中，出现移除任务通知类，影响了按list循环遍历顺序。
					for (int i = 0; i < mNotifyList.Count; i++)
					{
						mNotifyList[i].OnTaskOverDue();
					}
					EndNotify();
				}
				// Resets to zero rather than subtracting 0.5, so time beyond the threshold is
				// dropped.
				mCheckTimePass = 0;
			}
		}

		/// <summary>
		/// 重新随机任务背包，并通知任务过期
		/// </summary>
		public virtual void CheckRandomTaskBag()
		{
			// 重新随机
			RandomTaskBag();
			// Unlike Update, redraws without checking the date.
			BeginNotify(); // 锁住，防止在通知过程当中，出现移除任务通知类，影响了按list循环遍历顺序。
			for (int i = 0; i < mNotifyList.Count; i++)
			{
				mNotifyList[i].OnTaskOverDue();
			}
			EndNotify();
		}

		/// <returns>是否有任务完成，需要弹出任务界面</returns>
		public virtual bool CheckIFPopTaskUI()
		{
			return mCheckTaskIsFinished;
		}

		/// <summary>
		/// 重置任务看板
		/// </summary>
		public virtual void ResetPopTaskUI()
		{
			mCheckTaskIsFinished = false;
		}

		/// <summary>
		/// 弹出任务界面，并显示任务完成界面
		/// </summary>
		public virtual void PopTaskUI()
		{
			// The flag is cleared even when the page is missing or already visible and nothing is
			// shown.
			ResetPopTaskUI();
			
			UipTask uipTask = Singleton<UiManager>.Instance().GetUiPage(typeof(UipTask)) as UipTask;
			
			if (uipTask!=null && !uipTask.IsVisible()) 
			{
	            ((UiDialog) uipTask).ShowModal();

				UipMissionFinished win=Singleton<UiManager>.Instance().GetUiPage (typeof(UipMissionFinished))  as  UipMissionFinished;
			    // Uses Unity's object truth test, which is false for null or destroyed objects.
			    if ((UnityEngine.Object) win)
			    {
			        ((UiDialog) win).ShowModal();
			        win.IsAchievementResult(false);
			    }
			}
		}
		/// <summary>
		/// 加载任务配置文件
		/// </summary>
		private void LoadTaskCfg()
		{
			// Expects TASKS containing ELEM nodes with id, type, key and state attributes and
			// optional child nodes; an invalid file or a missing TASKS node leaves the dictionary
			// empty.
			ConfigXml config = new ConfigXml(TASK_CFG_PATH);
			if (config.IsValid() == false)
				return;
			if (config.FindNode("TASKS") == false)
				return;
			if (config.IntoNode() == false)
				return;
			while (config.FindNode("ELEM"))
			{
				uint taskId = config.GetAttrib_UInt("id", 0);
				uint type = config.GetAttrib_UInt("type", 0);
				uint key = config.GetAttrib_UInt("key", 0);
				uint state = config.GetAttrib_UInt("state", 0);
				// Elements with id or type 0, or that cannot be entered, are skipped.
				if (config.IntoNode() == false || taskId == 0 || type == 0)
					continue;
				// TaskCfg
				TaskCfg taskCfg = new TaskCfg();
				taskCfg.mID = taskId;
				taskCfg.mType = type;
				taskCfg.mState = state;
				taskCfg.mKey = key;

				// Child nodes that are not found leave the matching TaskCfg fields at their
				// defaults.
				if (config.FindNode("Name"))
					taskCfg.mName = config.GetData();

				if (config.FindNode("Content"))
					taskCfg.mContent = config.GetData();

				if (config.FindNode("StarCnt"))
					taskCfg.mStarCnt = config.GetData_UInt(0);

				if (config.FindNode("TotalCnt"))
					taskCfg.mTotalCnt = config.GetData_UInt(0);

				if (config.FindNode("NextID"))
					taskCfg.mNextTaskID = config.GetData_UInt(0);

				if (config.FindNode("PrevID"))
					taskCfg.mPrevTaskID = config.GetData_UInt(0);

				if (config.FindNode("GoldReward"))
					taskCfg.mGoldReward = config.GetData_UInt(0);

				if (config.FindNode("DiamondReward"))
					taskCfg.mDiamondReward = config.GetData_UInt(0);

				if (taskCfg.mID > 0)
					mTaskCfgDic.Add(taskCfg.mID, taskCfg);
				config.OutNode();
			}
		}
		/// <summary>
		/// 初始化任务背包
		/// </summary>
		private void InitTaskBag()
		{
			// 任务剩余时间
			mTaskTimeLeft = ONE_DAY_SECONDS - (float)System.DateTime.Now.Subtract(System.DateTime.Today).TotalSeconds;
			// Restores the saved bag only when it was drawn today; otherwise draws and saves a new
			// one.
			if (isRandomToday()) 
				LoadTask();
			else RandomTaskBag();
        }

		/// <summary>
		/// 随机任务 -> 背包  （依据数据）
		/// 策划需求：每一天，自动更新任务(12:00)
		/// 
		///  1. 设置12点刷新任务显示, task值（判断是否在当前的年月日）
		///  2. 随机出5个任务
		/// </summary>
		private void RandomTaskBag()
		{
			// Clears the bag and the collector's statistics, so all progress from the previous bag
			// is dropped.
			mPlayerTaskBag.Clear();
			TaskDataCollector.Instance().ClearData (); // 清除数据统计
			int cnt = 5; // 随机任务数目
			
			List<TaskCfg> tempList=new  List<TaskCfg>();
			// Seeded from the sum of year, month, day and second, so two draws in the same second
			// of the same date pick the same tasks.
			UnityEngine.Random.seed = System.DateTime.Now.Year + System.DateTime.Now.Month + System.DateTime.Now.Day + System.DateTime.Now.Second;
			foreach (TaskCfg cfg in mTaskCfgDic.Values)
			{
				// Only configs with state value 2 are candidates.
				if (cfg != null && cfg.mState == 2)
					tempList.Add (cfg);
			}
            
            // When a DT_Special_FTT config exists, its task is placed in the bag unlocked, taken
            // out of the candidates, and its total capped to the remaining candidates; that total
            // then sets how many tasks are drawn. Example: total 5 with 8 candidates left draws 5;
            // with 3 left both become 3. Without such a config, 5 are drawn.
            TaskCfg chgCfg = GetTaskCfgByType(ETaskDataType.DT_Special_FTT);
			Task c_task = CreateTaskByCfg (chgCfg);
			if (c_task != null) {
				c_task.mState = ETaskState.State_Unlock;
				mPlayerTaskBag.Add (c_task.mID, c_task);
				tempList.Remove (chgCfg);
				c_task.mTotalCnt = (uint)UnityEngine.Mathf.Min(c_task.mTotalCnt, tempList.Count);
				cnt = (int)c_task.mTotalCnt;
				
			}
			while (cnt > 0 && tempList.Count > 0) 
			{
				// Random.value can return 1.0, which would give index == Count; that case is moved
				// to the last element.
				int index = (int)(UnityEngine.Random.value * tempList.Count);
				if (index == tempList.Count)
					index -= 1;
				TaskCfg taskCfg = tempList [index];
				// Each drawn config leaves the list, so no task repeats; the loop also ends when
				// the list runs out, leaving fewer tasks than cnt.
				tempList.RemoveAt (index);
				if (mPlayerTaskBag.ContainsKey (taskCfg.mID))
					continue;
				
				Task task = CreateTaskByCfg (taskCfg);
				if (task != null) {
					mPlayerTaskBag.Add (task.mID, task);
					cnt--;
				}
				
			}
			
			// Stamps the date and persists the new bag so a restart on the same day restores it
			// through LoadTask.
			SaveRandomTime ();
			SaveTask ();
			
		}
		/// <summary>
		/// 创建任务 并赋值
		/// </summary>
		/// <returns>The task by cfg.</returns>
		/// <param name="taskCfg">Task cfg.</param>
		private Task CreateTaskByCfg(TaskCfg taskCfg)
		{
			if (taskCfg == null) return null;
			
			Task task = new Task();
			task.mID = taskCfg.mID;
			task.mType = (ETaskDataType)taskCfg.mType;
			task.mKey = taskCfg.mKey;
			task.mState = (ETaskState)taskCfg.mState;
			// Progress always starts at 0; LoadTask overwrites it with the saved count.
			task.mFinishCnt = 0;
			task.mTotalCnt = taskCfg.mTotalCnt;
			
			return task;
		}

		/// <summary>
		/// 因为在通知的过程当中，里面注册过的UnRegisterNotify 可能会被执行，这样，
		/// 那时候程序还是处于遍历notifylist的过程当中，而这时候，又向notifylist里注销，
		/// 这会导致遍历顺序错乱，异常
		/// 所以，前后锁定，分别对应起始和结尾。
		/// </summary>
		private void BeginNotify ()
		{
			// Only a flag, not a counter; EndNotify clears it and applies the deferred removals.
			mLockNotify = true;
		}

		private void EndNotify ()
		{
			mLockNotify = false;
			if (mPendingDelList.Count > 0) 
			{
				for (int i = 0; i < mPendingDelList.Count; i++) 
				{
					if (mNotifyList.Contains (mPendingDelList [i])) 
						mNotifyList.Remove (mPendingDelList [i]);
				}
				mPendingDelList.Clear ();
			}
		}

	}
