/*
 * Holds start-up configuration and runs the game's first-load sequence. Constructing the single
 * instance through Instance reads a deadline date from a CSV config. FirstLoadToDo then asks other
 * managers to fetch goods, load the IMSI code and set up the SDK, in that order. CheckVersion
 * compares the loaded date with the current time and requests a shutdown through LoginManager.
 */
using System.Collections.Generic;
using System;

using UnityEngine;


[Serializable]
public class FirstManager
{
    [Serializable]
    private class DeadLine
    {
        public int mYear = 0;
        public int mMonth = 0;
        public int mDay = 0;
    }

    static internal FirstManager mInstance = null;

    readonly private string CONFIG_PATH = "config/GameParamConfig.csv";
    
    /// <summary>
    /// Stays null when the config file cannot be read, and CheckVersion treats that as a reason to
    /// shut down.
    /// </summary>
    FirstManager.DeadLine mDeadLine;
    
    public FirstManager()
    {
        LoadConfig();
    }
    
    public static FirstManager Instance()
    {
        if (mInstance == null)
		{
			mInstance = new FirstManager();
		}
		
		return mInstance;
		
    }
    
    //Initialize Manager, Servers. 
    virtual public void FirstLoadToDo()
    {
        ConnectToServer();
        
        GetIMSI();
        
        InitSDK();
    }
    
    void InitSDK()
    {
        SystemCaller.Instance().InitSDK();

        SystemCaller.Instance().SetupCallbackInfo();
    }
    
    void LoadConfig()
    {
        Csv csv = new Csv(CONFIG_PATH);
        
        // Reads the first three integers of the file as year, month and day; the CSV is closed
        // whether or not it was readable.
        if(csv.CanRead())
        {
            mDeadLine = new FirstManager.DeadLine();
            
            mDeadLine.mYear = csv.ReadInt();
            
            mDeadLine.mMonth = csv.ReadInt();
            
            mDeadLine.mDay = csv.ReadInt();
        }
        
        csv.Close();
        
        csv = null;
    }
    
    void GetIMSI()
    {
        PlayerRankerManager.Instance().LoadIMSICode();
    }
    
    void CheckVersion()
    {
        if(mDeadLine != null)
        {
            if(TimeHelper.CompareNowToTime(mDeadLine.mYear, mDeadLine.mMonth, mDeadLine.mDay))
            {
                LoginManager.Instance().ShutDown();
            }
        }
        else
        {
            LoginManager.Instance().ShutDown();
        }
    }
    
    virtual public void ConnectToServer()
    {
        CheatManager.Instance().GetGoods();
    }

	virtual public void Main()
	{
	}
}
