/*
 * Bridges the game to the Android activity, calling its Java methods through AndroidJavaObject,
 * and to in-game UI pages for the loading block, dialogs and toasts. One lazily created instance
 * is shared, and its constructor reads the current activity and an order map class once. Native
 * dialogs keep their CallSysDialog in mCallSysDialog until a reply reaches an On...CallBack
 * method, which UiCommunicator forwards; a true result from the stored callback clears the
 * request. Update cancels the loading block after MAX_LOADING_WAIT seconds.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SystemCaller
{
    public const float              MAX_LOADING_WAIT = 35.0f;
	private static SystemCaller    mInstance = null;
	private AndroidJavaClass  	   mJavaClass;
    private AndroidJavaObject      mJavaObject;
    private AndroidJavaClass       mOrderListClass;
    // for loading
    private bool                   mShowLoading;
	private float                  mLoadingTimePass;
    /// <summary>
    /// Request whose callbacks receive native replies. Only one is held, so opening another native
    /// dialog replaces it and the old callbacks never run.
    /// </summary>
    private CallSysDialog          mCallSysDialog;
	public SystemCaller()
	{
		mJavaClass 				   = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The activity is read once here and every later native call goes through this reference.
		// Each method that uses it does nothing while it is null.
		mJavaObject 			   = mJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        mOrderListClass            = new AndroidJavaClass("com.CGame.Purchase.OrderItemMap");
	}
	public static SystemCaller Instance()
	{
		if (mInstance == null)
	   		mInstance = new SystemCaller();
		return mInstance;
	}

    public virtual void SetAppInfo(int id)
    {
    }
    public virtual void ShowActive()
    {
        if ( mJavaObject != null )
            mJavaObject.Call("ShowActive");
    }
    public virtual void InitSDK()
    {
        if ( mJavaObject != null )
        {
        }
    }
    public virtual void CallExitApplication()
    {
        if ( mJavaObject != null )
            mJavaObject.Call("CallExitApplication");
    }
	public virtual void SetupOrderList(int orderType, string orderName, string desc, string orderNum, Int64 prices)
	{
        if ( mOrderListClass != null )
            mOrderListClass.CallStatic("SetOrderUnit", orderType, orderName, desc, orderNum, prices);
	}
	public virtual void SetupCallbackInfo()
	{
        if ( mJavaObject != null )
            mJavaObject.Call("SetCallbackInfo", SysInfo.GetDeviceId(), VersionManager.Instance().GetPlatformId().ToString(),
                StringEx.GetByteArrayValueString(VersionManager.Instance().GetVersion()));
	}

    public virtual void Update(float deltaTime)
    {
        if (mShowLoading)
        {
            // Adds Time.fixedDeltaTime rather than the deltaTime argument, once per call. With a
            // 0.02 s fixed step, 1750 calls reach the 35 s limit.
            mLoadingTimePass += Time.fixedDeltaTime;
            if (mLoadingTimePass >= MAX_LOADING_WAIT)
            {
                // Only this timeout clears mShowLoading. A direct CancelLoadingDialog call resets
                // the timer but leaves the flag set, so counting resumes and the block is
                // cancelled again after another full wait.
                CancelLoadingDialog();
                mLoadingTimePass = 0;
                mShowLoading = false;
            }
        }
    }
	public virtual void NoSIM()
	{
        if ( mJavaObject != null )
            mJavaObject.Call("WarningInitException");
	}
	public virtual void OpenWebSite(string url)
	{
        if ( mJavaObject != null )
            mJavaObject.Call("OpenWebSite", url);
	}
	public virtual void RemindSMS(bool remind)
	{
        if ( mJavaObject != null )
            mJavaObject.Call("RemindSMS", remind);
	}
	public virtual void ShareToWX( int pos )
	{
        if ( mJavaObject != null )
            mJavaObject.Call("ShareToWX", pos );
	}
    //////////////////////system reaction begin////////////////////////////////////////////
	public virtual void CreateLoadingDialog()
	{
		UipSystemBlock ui = (UipSystemBlock)Singleton<UiManager>.Instance().GetUiPage(typeof(UipSystemBlock));
		// The page is shown modally only if it is not visible yet, but the flag is set either way,
		// so the timeout runs even when there is no page.
		if ( ui && ui.IsVisible() == false )
            ui.ShowModal();
        mShowLoading = true;
	}
	public virtual void CancelLoadingDialog()
	{
		UipSystemBlock ui = (UipSystemBlock)Singleton<UiManager>.Instance().GetUiPage(typeof(UipSystemBlock));
		if ( ui && ui.IsVisible() )
			ui.BeginHide();
		mLoadingTimePass = 0; 
	}
	public virtual void CreateNumEditDialog(CallSysDialog callSD, int textLength)
	{
		if ( mJavaObject != null && callSD != null)
		{
			// A pending native request is dropped first, so its callbacks will not be called.
			if (mCallSysDialog != null)
				ClearDialog();
			// A null or empty title and text are sent to Java as empty strings.
			if ( string.IsNullOrEmpty( callSD.mTitle ) )
				callSD.mTitle = string.Empty;
			if ( string.IsNullOrEmpty( callSD.mText ) )
				callSD.mText = string.Empty;
			mCallSysDialog 		= callSD;
			mJavaObject.Call("ShowNumEditDialog", callSD.mTitle, callSD.mText, textLength);
		}
	}
	public virtual void CreateEditDialog(CallSysDialog callSD)
	{
		// Default textLength of 5.
		CreateEditDialog( callSD, 5 );
	}
	public virtual void CreateEditDialog(CallSysDialog callSD, int textLength)
	{
		if ( mJavaObject != null && callSD != null)
		{
			if (mCallSysDialog != null)
				ClearDialog();
			if ( string.IsNullOrEmpty( callSD.mTitle ) )
				callSD.mTitle = string.Empty;
			if ( string.IsNullOrEmpty( callSD.mText ) )
				callSD.mText = string.Empty;
			mCallSysDialog 		= callSD;
			mJavaObject.Call("ShowEditDialog", callSD.mTitle, callSD.mText, textLength);
		}
	}
	public virtual void CreateSysDialog(CallSysDialog callSD)
	{
		// Shown by the in-game UipSystemDialog instead of natively, so mCallSysDialog is not set.
		// If the page is already visible, the request is ignored.
		UipSystemDialog ui = (UipSystemDialog)Singleton<UiManager>.Instance().GetUiPage(typeof(UipSystemDialog));
		if ( ui && ui.IsVisible() == false)
			ui.SetupDialog(callSD, UipSystemDialog.DIALOG_TYPE.SYS_DIALOG );
	}
	public virtual void CreateAlertDialog(CallSysDialog callSD)
	{
		UipSystemDialog ui = (UipSystemDialog)Singleton<UiManager>.Instance().GetUiPage(typeof(UipSystemDialog));
		if ( ui && ui.IsVisible() == false)
			ui.SetupDialog(callSD, UipSystemDialog.DIALOG_TYPE.ALERT_DIALOG );
	}
	public virtual void CreateWarningDialog(CallSysDialog callSD)
	{
		UipSystemDialog ui = (UipSystemDialog)Singleton<UiManager>.Instance().GetUiPage(typeof(UipSystemDialog));
		// Uses the same ALERT_DIALOG type as CreateAlertDialog.
		if ( ui && ui.IsVisible() == false)
			ui.SetupDialog(callSD, UipSystemDialog.DIALOG_TYPE.ALERT_DIALOG );
	}
	public virtual void GetSimCardSubscriberId()
	{
        if ( mJavaObject != null )
            mJavaObject.Call("GetSimCardSubscriberId");
	}
	public virtual void CreateSingleChoiceDialog(CallSysDialog callSD)
	{
		if ( mJavaObject != null && callSD != null)
		{
			if (mCallSysDialog != null)
				ClearDialog();
			mCallSysDialog 		= callSD;
			// Unlike the edit dialogs, the title and item list go to Java as they are, with no
			// null replacement.
			mJavaObject.Call("ShowSingleChoiceDialog", mCallSysDialog.mTitle, mCallSysDialog.mItemList);
		}
	}
	public virtual void CreateToast(string str)
	{
		// Defaults are position 2 and 2000 ms, matching the CallSysToast constructor.
		CreateToast( str, 2 );
	}
	public virtual void CreateToast(string str, int type)
	{
		CreateToast( str, type, 2000 );
	}
	public virtual void CreateToast(string str, int type, int time)
	{
		// Null or empty text shows nothing.
		if ( string.IsNullOrEmpty( str ) )
			return;
		CallSysToast toast 	= new CallSysToast();
		toast.mText 				= str;
		toast.mTimes 				= time;
		toast.mShowPos				= type;
		CreateToast(toast);
	}
	public virtual void CreateToast(CallSysToast toast)
	{
        Debug.Log(toast.mText);
		UitSysTips ui = (UitSysTips)Singleton<UiManager>.Instance().GetUiPage(typeof(UitSysTips));
		if ( ui )
			ui.SetupTips(toast.mText, (EToastType)toast.mShowPos, toast.mTimes / 1000 );
	}
    //////////////////////system reaction end////////////////////////////////////////////
	public virtual void OrderItem(int action)
	{
        if ( mJavaObject != null )
		    mJavaObject.Call("Order", action);
	}
    public virtual void OrderItem(string code, string platformStr)
    {
        if ( mJavaObject != null )
            mJavaObject.Call("Order", code, platformStr);
    }
    //////////////////////////////////inner functions call backs////////////////////////////////////
	public virtual void ClearDialog()
	{
		// Only forgets the request; nothing is sent to the Java side.
		mCallSysDialog = null;
	}
    //////////////////////////////////android callback///////////////////////////////////////////
    public virtual void OnEditChangeCallBack(string str)
    {
        // The callback's result decides whether the request stays: true clears it, while false
        // keeps it so later replies reach the same callbacks.
        if (mCallSysDialog != null && mCallSysDialog.mEditChangeCallBack != null)
            if ( mCallSysDialog.mEditChangeCallBack(str) ) 
                 ClearDialog();
    }
    public virtual void OnOKButtonCallBack()
    {
        // Passes mObject, the caller's own value, back to the callback.
        if (mCallSysDialog != null && mCallSysDialog.mOKCallBack != null)
            if ( mCallSysDialog.mOKCallBack(mCallSysDialog.mObject) ) 
                ClearDialog();
    }
    public virtual void OnCancelButtonCallBack()
    {
        if (mCallSysDialog != null && mCallSysDialog.mCancelCallBack != null)
            if ( mCallSysDialog.mCancelCallBack (mCallSysDialog.mObject) ) 
            	ClearDialog();
    }
    public virtual void OnSingleChoiceCallBack(string choice)
    {
        if (mCallSysDialog != null && mCallSysDialog.mSingleChoiceCallBack != null)
            if ( mCallSysDialog.mSingleChoiceCallBack(choice, mCallSysDialog.mObject) ) 
            	ClearDialog();
    }
    //////////////////////////////////android callback///////////////////////////////////////////
    public virtual void Main() { }
};
