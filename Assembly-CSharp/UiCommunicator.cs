/*
 * Receives string messages and routes each one to a game system: dialog replies go to
 * SystemCaller, billing results to PurchaseManager, and share results, subscriber codes and
 * activation rewards to their managers. The first instance to Awake becomes the kept singleton,
 * and later copies destroy their object. The back key and app pause or resume drive PauseManager.
 * The back key also opens pause dialogs whose handlers resume the game, abort the match or quit.
 */
using UnityEngine;

[System.Serializable]
public class UiCommunicator : MonoBehaviour {
    private static UiCommunicator   mInstance               = null;
	private GameObject				mInstanceGameObject     = null;
	public static UiCommunicator Instance()
	{
		// Awake normally fills mInstance. The check uses Unity's object truth test, so a destroyed
		// instance counts as missing.
		if (!mInstance)
			mInstance = new UiCommunicator();
		return mInstance;
	}
    public static bool IsLoadInstance() { return mInstance ? true : false; }
	public virtual void Awake() 
	{
		// A later copy disables itself and destroys its whole game object immediately, so only the
		// first copy stays.
		if (IsLoadInstance())
		{
			enabled = false;
			DestroyImmediate( gameObject, true );
		}
		else
		{
            mInstance = this;
            // Keeps the singleton alive across scene loads.
            DontDestroyOnLoad(this);
		}
	}
    public virtual void ActiveCallBack(string str)
    {
        Singleton<ActiveManager>.Instance().GetReward(str);
    }

    public virtual void AndroidCancelBack()
    {
        SystemCaller.Instance().OnCancelButtonCallBack();
    }
    public virtual void AndroidOKBack()
    {
        SystemCaller.Instance().OnOKButtonCallBack();
    }
    public virtual void AndroidSingleChoiceBack(string choice)
    {
        SystemCaller.Instance().OnSingleChoiceCallBack(choice);
    }
    public virtual void AndroidEditBack(string str)
    {
        SystemCaller.Instance().OnEditChangeCallBack(str);
    }
    public virtual void OnBillingFinish(string str)
	{
		PurchaseManager.Instance().ProcessBill( str );
	}
	public virtual void RealFinish(string str)
	{
		// A reply of "1" quits the application; any other reply resumes the paused game.
		if ( str == "1" )
			Application.Quit();
		else
			Singleton<PauseManager>.Instance().Resume();
	}
	public virtual void ShareBack(string str)
	{
		Singleton<ShareManager>.Instance().OnShareBack(str);
	}
	public virtual void SetIMSICode(string str)
	{
		PlayerRankerManager.Instance().SetIMSICode(str);
	}
	public virtual void OnSystemKeyPress(string code)
	{
		// Only BACK is handled. The tutorial ignores it. During play with back allowed, the game
		// pauses and offers to leave the match; otherwise, if back is allowed, it pauses and
		// offers to quit. In any other case nothing happens.
		if ( code == "BACK" )
		{
			CallSysDialog callSD = null;
			if (EGameCtrlMode.Tutorial == Singleton<GameCtrlManager>.Instance().GetCurMode())
				return;
			else if (Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.NotPlaying && Singleton<GameCtrlManager>.Instance().IsCanBack() )
			{
				Singleton<PauseManager>.Instance().Pause();
				callSD = new CallSysDialog();
				// The title and the OK button share message 1001.
				callSD.mTitle 			= GameMessageManager.Instance().GetString(1001);
				callSD.mOKText  		= GameMessageManager.Instance().GetString(1001);
				callSD.mText 			= GameMessageManager.Instance().GetString(1002);
				callSD.mCancelText 		= GameMessageManager.Instance().GetString(1003);
				callSD.mOKCallBack		= OnPauseGameOKBack;
				callSD.mCancelCallBack  = OnPauseGameCancelBack;
				SystemCaller.Instance().CreateSysDialog(callSD);
			}
			else if (Singleton<GameCtrlManager>.Instance().IsCanBack())
			{
				Singleton<PauseManager>.Instance().Pause();
				callSD = new CallSysDialog();
				callSD.mTitle 			= GameMessageManager.Instance().GetString(1000);
				callSD.mOKText  		= GameMessageManager.Instance().GetString(1004);
				callSD.mText 			= GameMessageManager.Instance().GetString(1005);
				callSD.mCancelText 		= GameMessageManager.Instance().GetString(1006);
				callSD.mOKCallBack		= OnPauseQuitGameOKBack;
				callSD.mCancelCallBack  = OnPauseQuitGameCancelBack;
				SystemCaller.Instance().CreateSysDialog(callSD);
			}
		}
	}
    public virtual void SDKInitFailed()
    {
        // if it is not matching mode, we close the purchase window
        if ( EGameCtrlMode.NotPlaying == Singleton<GameCtrlManager>.Instance().GetCurMode())
        {
            UiPage page = Singleton<UiManager>.Instance().GetUiPage(typeof(UipPurchase));
            if ( page && page.IsVisible() )
                page.Hide();
        }
    }  
	public virtual void OnProcessPause() 	
	{
		// Pauses unless the game is in the tutorial or back is disallowed. UiManager is told of
		// the pause in every case.
		if ( Singleton<GameCtrlManager>.Instance().GetCurMode() != EGameCtrlMode.Tutorial && Singleton<GameCtrlManager>.Instance().IsCanBack() )
			Singleton<PauseManager>.Instance().Pause();
        Singleton<UiManager>.Instance().OnProcessPause();	
	}
	public virtual void OnProcessResume() 	
	{ 
		Singleton<PauseManager>.Instance().Resume();
		ScreenHelper.SetResolution();// 为了适应360的home 键
        Singleton<UiManager>.Instance().OnProcessResume();
	}
	// 在游戏中暂停了退出
	private bool OnPauseQuitGameOKBack(object obj)
	{	
        // Settings are saved before the application quits.
        PlayerSettingsManager.Instance().Save();
		Application.Quit();
		return true;
	}
	private bool OnPauseQuitGameCancelBack(object obj)
	{
		Singleton<PauseManager>.Instance().Resume();
		return true;
	}
	private bool OnPauseGameOKBack(object obj)
	{
		Singleton<PauseManager>.Instance().Resume();
		// The normal time scale is restored before car effects are cleared and the match is
		// aborted.
		Time.timeScale = 1.0f;
		CarEffectManager.Instance().Clear();
		Singleton<GameCtrlManager>.Instance().AbortMatch();
		return true;
	}
	private bool OnPauseGameCancelBack(object obj)
	{
		Singleton<PauseManager>.Instance().Resume();
		return true;
	}
	public virtual void Main () {}
}
