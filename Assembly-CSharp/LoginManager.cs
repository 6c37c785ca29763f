/*
 * Handles the client's login-side work: connecting to the game host or the directory host, a
 * separate connection path named Thief, the dialogs shown when the server reports a version
 * mismatch, and a shutdown dialog. Each connect method stores a ConnectToDo on NetworkManager
 * before starting the connection, so the follow-up is in place before any connect call runs.
 * Version dialogs carry the server info as their object, and the click handlers cast it back to
 * reach the website or the server address.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[Serializable]
public class LoginManager
{
    static private LoginManager mInstance = null;

    public static LoginManager Instance()
    {
        if(mInstance == null)
        {
            mInstance = new LoginManager();
        }
        
        return mInstance;
    }

    virtual public void VersionNotMatch( G2C_ServerInfo gcs )
    {
         // A null server info shows nothing, and the client connection is not ended either.
         if(gcs == null) return;
         
         //强制性停服
	    Singleton<NetworkManager>.Instance().EndClient();
         
        // The client was ended before the type is checked, so a type outside 0 to 4 leaves the
        // player disconnected with no dialog.
        SystemCaller.Instance().CancelLoadingDialog();

        CallSysDialog callSysDialog = new CallSysDialog();
        
        callSysDialog.mTitle = GameMessageManager.Instance().GetString(1039);
        
        // Stored as the dialog object so the click handlers receive it and can cast it back to
        // server info.
        callSysDialog.mObject = gcs;
        
        int opType = gcs.GetOPType();
        
        // Types 0 and 3 force an update: the pending connect action is dropped and only the update
        // button is offered.
        if(opType == 3 || opType == 0 )
        {
            Singleton<NetworkManager>.Instance().SetConnectToDo(null);
            
            callSysDialog.mText = GameMessageManager.Instance().GetString(1118);
        
            callSysDialog.mOKText = GameMessageManager.Instance().GetString(1041);
        
            // Callbacks return false, which leaves the dialog handling to the system caller.
            callSysDialog.mOKCallBack = delegate(System.Object obj) { OnUpdateVersionClick(obj); return false; };
        
            SystemCaller.Instance().CreateAlertDialog(callSysDialog);
        }
        else if(opType == 1 || opType == 2)
        {
            // Types 1 and 2 offer a choice: OK opens the update website, while cancel keeps
            // playing by connecting to the game host that the server named.
            callSysDialog.mText = GameMessageManager.Instance().GetString(1040);
        
            callSysDialog.mOKText = GameMessageManager.Instance().GetString(1041);
            
            callSysDialog.mCancelText = GameMessageManager.Instance().GetString(1117);

            callSysDialog.mOKCallBack = delegate(System.Object obj) { OnUpdateVersionClick(obj); return false; };
        
            callSysDialog.mCancelCallBack = delegate(System.Object obj) { OnCancelUpdateVersionClick(obj); return false; };
        
            SystemCaller.Instance().CreateSysDialog(callSysDialog);
        }
        else if(opType == 4)
        {
            // Type 4 also drops the pending action, but its button opens the website and then
            // quits the application.
            Singleton<NetworkManager>.Instance().SetConnectToDo(null); //Lose Call Back...
             
            callSysDialog.mText = GameMessageManager.Instance().GetString(1118);
        
            callSysDialog.mOKText = GameMessageManager.Instance().GetString(1041);
        
            callSysDialog.mOKCallBack = delegate(System.Object obj) { OnQuitClick(obj); return false; };
        
            SystemCaller.Instance().CreateAlertDialog(callSysDialog);
        }
        else
        {
        }
    }
    
    virtual public void ConnectServer(ConnectToDo connectToDo)
    {
        // The one-argument overload always shows the loading dialog.
        ConnectServer(connectToDo, true);
    }
    
    virtual public void ConnectServer(ConnectToDo connectToDo, bool showDialog)
    {
        // With a valid address the game host is contacted directly; otherwise the directory host
        // is asked first.
        if(NetworkManager.IsVaildAddr())
        {
            if(showDialog) SystemCaller.Instance().CreateLoadingDialog();
            
            Singleton<NetworkManager>.Instance().SetConnectToDo(connectToDo);
            
            Singleton<NetworkManager>.Instance().ConnectWebGameHost();
        }
        else
        {
            if(showDialog) SystemCaller.Instance().CreateLoadingDialog();
            
            //CancelLoadingDialog 在Network后统一处理（Callback include）
            Singleton<NetworkManager>.Instance().SetConnectToDo(connectToDo);
        
            Singleton<NetworkManager>.Instance().ConnectWebDirHost();
        }
    }
    
    virtual public void ConnectServerThief(ConnectToDo connectToDo)
    {
        // Neither branch of the Thief path shows a loading dialog.
        if(NetworkManager.IsVaildAddr())
        {
            // An existing thief client runs the action at once without reconnecting.
            if(Singleton<NetworkManager>.Instance().GetThiefClient() == null)
            {
                Singleton<NetworkManager>.Instance().SetThiefConnectToDo(connectToDo);
                
                Singleton<NetworkManager>.Instance().ConnectThief();
            }
            else
            {
                // The action runs synchronously here, so callers must be ready for it to fire
                // before this method returns.
                if(connectToDo != null && connectToDo.mToDo != null) connectToDo.mToDo();
            }
        }
        else
        {
            // Without a valid address, only the directory host is contacted, and the action is
            // stored as the Thief follow-up rather than the main one.
            Singleton<NetworkManager>.Instance().SetThiefConnectToDo(connectToDo);
            
            Singleton<NetworkManager>.Instance().ConnectWebDirHost();
        }
    }

    virtual public void ShutDown()
    {
         // A single-button alert whose only action quits the application, so the player has no way
         // to continue.
         CallSysDialog callSysDialog = new CallSysDialog();
        
        callSysDialog.mTitle = GameMessageManager.Instance().GetString(1039);
        
        callSysDialog.mText = GameMessageManager.Instance().GetString(1119);
        
        callSysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
        
        callSysDialog.mOKCallBack = delegate(System.Object obj) { Quit(obj); return false; };
        
        SystemCaller.Instance().CreateAlertDialog(callSysDialog);
    }
    
    private void Quit(System.Object obj)
    {
        Application.Quit();
    }
    
    private void OnQuitClick(System.Object obj)
    {
        G2C_ServerInfo gcs = obj as G2C_ServerInfo;
        
        if(gcs == null) return;
        
        string url = gcs.GetWebSite();
        
        // With no website the dialog just closes and the application keeps running.
        if (string.IsNullOrEmpty(url)) return;

        SystemCaller.Instance().OpenWebSite(url.Trim());
        
        Application.Quit();
    }
	
	private void OnUpdateVersionClick(System.Object obj)
	{
	    G2C_ServerInfo gcs = obj as G2C_ServerInfo;
        
        if(gcs == null) return;
        
        string url = gcs.GetWebSite();
        
        if (string.IsNullOrEmpty(url)) return;

        // Unlike the type-4 handler, this one opens the site but leaves the application running.
        SystemCaller.Instance().OpenWebSite(url.Trim());
	}
	
	private void OnCancelUpdateVersionClick(System.Object obj)
	{
		G2C_ServerInfo gcs = obj as G2C_ServerInfo;
        
         if(gcs == null) return;
        
        // The address from the server info is stored before the game host connect is started.
        NetworkManager.SetGSAddr(gcs.GetServerInfo());
        
        Singleton<NetworkManager>.Instance().ConnectWebGameHost();
	}

	virtual public void Main()
	{
	}
}
