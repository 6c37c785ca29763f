/*
 * Keeps one persistent HotBloodRacing object that starts up the game's managers and drives them
 * every frame. Awake keeps the first instance across scene loads and destroys any later duplicate.
 * OnEnable runs the one-time Init and then the per-scene setup. That setup spawns a listener
 * object, and when a scene unload destroys it, the listener calls back into OnAfterSceneDestroy.
 * Update, FixedUpdate and LateUpdate pass a delta time to the managers and switch to pause-only
 * paths when Time.deltaTime is zero.
 */
using System;
using System.Collections;
using System.Text;
using Boo.Lang.Runtime;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class HotBloodRacing : MonoBehaviour {
	/// <summary>
	/// Set by Awake for the first instance, cleared by OnDestroy or DeleteInstance, and read by
	/// every static accessor.
	/// </summary>
	private static HotBloodRacing mInstance_;
	private const string DUMMY_LISTEN_NAME = "HotBloodRacingDummyListen";
	public bool MainThreadMonitor;
	private float mHeartBeatTime;
	public EPLATFORM_TYPE mPlatformType = EPLATFORM_TYPE.MM;
	[Serializable]
	public enum EPLATFORM_TYPE
	{
		MM,
		TEL,
		TEL_OTHER,
		TEL_TEST,
		Ngsteam,
		SelfTest,
		FeiFan
	}

	public bool IsDebug = false;
	public bool ShowFPS = true;
	private bool mInited = false;
	private const string MAIN_ENTRY_NAME = "MainMenuLoader";
	private GameObject mDummyListenObj = null;
	private readonly int GC_COLLECTION_INTERVAL = 300;
	private float mTimePass;

	/// <summary>
	/// Uses Unity's object-to-bool test, so a destroyed instance also counts as missing; it logs an
	/// error but still returns the null, so callers must check.
	/// </summary>
	public static HotBloodRacing Instance()
	{
		if (!mInstance_)
		{
			Debug.LogError("HotBloodRacing not be create!!!");
		}
		return mInstance_;
	}

	public static void DeleteInstance()
	{
		if (mInstance_ != null)
		{
			GameObject.Destroy (mInstance_);
			mInstance_ = null;
		}
	}

	public static bool IsLoadInstance()
	{
		return mInstance_ != null;
	}

	//获取设备信息
	public new void GameSetting()
	{
		ScreenHelper.InitScreen();
		Application.targetFrameRate = 60;
		Application.runInBackground = true;
		QualitySettingManager.Instance().Detect();
		// SleepTimeout.NeverSleep keeps the screen on during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// The mInited guard makes re-enabling the persistent object skip this setup; the flag is set
	/// only after every step below has run.
	/// </summary>
	public new void Init()
	{
		if( mInited == true )
		{
			return;
		}
		// Seeds Unity's random generator from the current millisecond, a value from 0 to 999.
		UnityEngine.Random.seed = DateTime.Now.Millisecond;
		GameSetting();
		CameraManager.CreateMainCamera();

		//更新玩家进入次数
		PlayerInfoManager.Instance().UpdateEnterTimeCount();

		DebugManager.Instance().Initialize();
		ObjectLoader.Initialize();

		//设置
		PlayerSetting.ReadConfig();

		UnityTexture.InitShader();

		IPManager ipManager = IPManager.Instance();

		InputManager.Instance().Initialize();
		Singleton<UiManager>.Instance().Initialize();
		Singleton<ConfigManager>.Instance().Initialize();
		Singleton<PropManager>.Instance().Initialize();
		Singleton<SceneObjectManager>.Instance().Initialize();
		CareerManager.Instance( );
		QuickMatchManager.Instance( );
		AchievementManager.Instance().Initialize();
		TaskManager.Instance().Initialize();
		GemCfgManager.Instance().Initialize();
		PrivilegeManager.Instance().Initialize();
		CharacterManager.Instance().Initialize();

		//自动登录
		GameObject autoNode = GameObject.Find( "/" + MAIN_ENTRY_NAME );
		if( autoNode )
		{
			LoaderBase login = (LoaderBase)autoNode.GetComponent<LoaderBase>();
			if( login )
			{
				login.Load();
			}
		}

		mInited = true;
	}

	/// <summary>
	/// The listener object is not marked DontDestroyOnLoad, so the next scene load destroys it, and
	/// its OnDestroy then runs OnAfterSceneDestroy.
	/// </summary>
	private void OnBeginScene()
	{
		mDummyListenObj = new GameObject(DUMMY_LISTEN_NAME);
		mDummyListenObj.AddComponent<HotBloodRacingDummyListen>();

		ObjectLoader.PreLoadStatic();
		//卸载其他界面
		Singleton<UiManager>.Instance().LoadUiPageOnLoadScene();
		//卸载音效
		Singleton<SoundManager>.Instance().OnChangeSceneListener();
		//卸载背景音乐
		Singleton<BgMusicPlayerManager>.Instance().OnChangeScene();
		//卸载场景特效
		Singleton<EffectManager>.Instance().OnChangeScene();
		//清除车特效
		CarEffectManager.Instance().Clear();
		//卸载屏幕特效
		Singleton<ScreenEffectManager>.Instance().OnChangeScene();
		//天气进入场景
		Singleton<WeatherManager>.Instance().EnterScene();
		Singleton<GameCtrlManager>.Instance().OnGameSceneLoaded();
		Singleton<TagObjectManager>.Instance().Initialize();
		ObjectPreCreator.Clear();
		InputManager.Instance().OnChangeScene();
		//贴图各向异性等级更新
		QualitySettingManager.Instance().UpdateTextureAnisoLevel();
	}

	public new void OnBeforeSceneDestroy()
	{
		Singleton<SoundManager>.Instance().OnBeforeSceneDestroy();
		Singleton<TagObjectManager>.Instance().Terminate();
		Singleton<SceneObjectManager>.Instance().Terminate();
		Singleton<WeatherManager>.Instance().ExitScene();
		Singleton<MirrorManager>.Instance().ClearList();
	}

	public new void OnAfterSceneDestroy()
	{
		Singleton<GameCtrlManager>.Instance().OnGameSceneDestroy();
		Singleton<UiPageAnimationManager>.Instance().OnBeforeSceneDestroy();
		Singleton<UiManager>.Instance().OnDestroyScene();
		TutorialMaskManager.Instance().ClearTutorialMask();
	}

	public new void DummyListenDestroyCallback()
	{
		OnAfterSceneDestroy();
	}

	/// <summary>
	/// A duplicate is disabled before being destroyed so that its OnEnable does not run Init or
	/// scene setup a second time.
	/// </summary>
	public new void Awake()
	{
		if( IsLoadInstance() )
		{
			enabled = false;
			DestroyImmediate(gameObject, true);
		}
		else
		{
			mInstance_ = this;
			// Keeps the object alive across scene loads, so its Update loop and manager state
			// persist between scenes.
			DontDestroyOnLoad(this);
		}
	}

	/// <summary>
	/// Runs on the first enable and on every later re-enable; Init returns early after the first
	/// time, but OnBeginScene and the tutorial mask refresh run each time.
	/// </summary>
	public new void OnEnable()
	{
		GC.Collect();
		Init();
		PlayerInfoManager.Instance().UpdateTotalTime();
		OnBeginScene();
		TutorialMaskManager.Instance().RenewTutorialMask();
	}

	public new void Start()
	{
		ScreenHelper.InitScreen();
		ScreenHelper.UpdateRotio();
	}

	public new void OnDestroy()
	{
		// Clears the static reference only when it points to this component, so a duplicate
		// destroyed in Awake leaves the real instance in place.
		if( IsLoadInstance() && Instance() == this )
		{
			mInstance_ = null;
		}
	}

	public new void Update()
	{
		var dt = Time.deltaTime;
		// A zero delta, as when Time.timeScale is 0, sends the frame to the pause path instead.
		if (dt == 0)
		{
			OnPauseUpdate();
			return;
		}
		// Caps large frame gaps at the fixed step: with a fixedDeltaTime of 0.02, a 0.1 s hitch
		// passes 0.02 to every manager.
		if(dt > Time.fixedDeltaTime)
		{
			dt = Time.fixedDeltaTime;
		}

		// Input is read before the other managers update so they see this frame's state;
		// LateUpdate resets it once they are done.
		if(InputManager.IsLoadInstance())
		{
			InputManager.Instance().GetInputState();
			InputManager.Instance().Update(dt);
		}

		Singleton<NetworkManager>.Instance().Update(dt);
		Singleton<UiPageAnimationManager>.Instance().Update(dt);
		Singleton<UiManager>.Instance().Update(dt);
		Singleton<EffectManager>.Instance().Update(dt);
		Singleton<ScreenEffectManager>.Instance().Update(dt);
		Singleton<GameCtrlManager>.Instance().Update(dt);
		Singleton<PropManager>.Instance().Update(dt);
		SystemCaller.Instance().Update(dt);
		Singleton<ZoneObjectManager>.Instance().Update(dt);
		Singleton<TagObjectManager>.Instance().Update(dt);
		Singleton<WeatherManager>.Instance().Update(dt);
		CarEffectManager.Instance().Update(dt);
		PurchaseManager.Instance().Update();
		TaskManager.Instance().Update(dt);
		RaidManager.Instance().Update(dt);
	}

	/// <summary>
	/// Takes its delta from GameCtrlManager.BeginPauseUpdate rather than Time.deltaTime and updates
	/// only input, UI, SystemCaller and purchases.
	/// </summary>
	private void OnPauseUpdate()
	{
		float dt = Singleton<GameCtrlManager>.Instance().BeginPauseUpdate();

		if (InputManager.IsLoadInstance())
		{
			InputManager.Instance().GetInputState();
			InputManager.Instance().Update(dt);
		}

		Singleton<UiManager>.Instance().Update(dt);
		Singleton<UiPageAnimationManager>.Instance().Update(dt);

		SystemCaller.Instance().Update(dt);

		PurchaseManager.Instance().Update();
	}

	public new void FixedUpdate()
	{
		// Inside FixedUpdate, Unity reports the fixed step through Time.deltaTime, so no cap is
		// applied here.
		var dt = Time.deltaTime;
		if (dt == 0) return;
		Singleton<GameCtrlManager>.Instance().FixedUpdate(dt);
	}

	public new void LateUpdate()
	{
		var dt = Time.deltaTime;
		if (dt == 0) { OnPauseLateUpdate(); return; }
		if (dt > Time.fixedDeltaTime){dt = Time.fixedDeltaTime;}
		Singleton<GameCtrlManager>.Instance().LateUpdate(dt);

		if(InputManager.IsLoadInstance())
		{
			InputManager.Instance().ResetInputState();
		}
	}

	private void OnPauseLateUpdate()
	{
		float dt = Singleton<GameCtrlManager>.Instance().BeginPauseLateUpdate();

		if (InputManager.IsLoadInstance())
		{
			InputManager.Instance().ResetInputState();
		}

		// Updates the camera with a zero step while paused and repositions the host craft's
		// shadow, but only if there is a host player with a craft.
		CameraManager.Instance().Update( 0 );

		if(Singleton<PlayerManager>.Instance().GetHostPlayer() != null && ((Player)Singleton<PlayerManager>.Instance().GetHostPlayer()).GetPlayerCraft() != null)
		{
			((Player)Singleton<PlayerManager>.Instance().GetHostPlayer()).GetPlayerCraft().UpdateShadowPos();
		}
	}

	public new void OnGUI()
	{
		Singleton<UiManager>.Instance().OnGUI();
	}

	/// <summary>
	/// Runs all cleanup, including closing the sockets, before the two-second wait is yielded.
	/// </summary>
	public new IEnumerator OnApplicationQuit()
	{
		Singleton<UnityTexFont>.Instance().ApplicationQuit();
		PlayerInfoManager.Instance().UpdateTotalTime();
		Singleton<NetworkManager>.Instance().OnApplicationQuit();
		ClearupOnQuit();
        yield return new WaitForSeconds(2);
	}

	void ClearupOnQuit()
	{
		Singleton<NetworkManager>.Instance().CloseAllSocket();
		DebugLog.Log("Clear all");
	}



	/// <summary>
	/// Builds a timestamped report of the monitored thread and logs it as an error; the thread's
	/// state flags are added only when a Thread object is supplied.
	/// </summary>
	public new void OnThreadMonitorEvent(object sender, ThreadMonitor.ThreadMonitorEvent args)
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
		sb.AppendLine("ThreadMonitorEvent");
		sb.AppendLine("Thread Name:" + args.Name);
		sb.AppendLine("Thread Status:" + args.Status);
		System.Threading.Thread thread = args.Thread;
		if (( thread ) != null)
		{
			sb.AppendLine("Thread State:" + thread.ThreadState);
			sb.AppendLine("Thread IsAlive:" + thread.IsAlive);
			sb.AppendLine("Thread IsBackground:" + thread.IsBackground);
			sb.AppendLine("Thread IsThreadPoolThread:" + thread.IsThreadPoolThread);
			sb.AppendLine("Thread Priority:" + thread.Priority);
		}
		sb.AppendLine("Thread Stack:" + args.StackTrace);
		Debug.LogError(sb.ToString());
	}

	public new void Main()
	{
	}
}
