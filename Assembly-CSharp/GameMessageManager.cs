/*
 * Maps integer message ids to display strings, loaded once from a CSV table when Instance is first
 * called. Other managers look up texts such as toasts and page contents through GetString.
 */
using System.Collections.Generic;
using System;

using UnityEngine;


[Serializable]
public class GameMessageManager
{
    static private GameMessageManager mInstance = null;

    private readonly string CONFIG_PATH = "config/GameMessage/GameMessage.csv";
    
    private Dictionary<int, string> mDictGameMessage = new Dictionary<int, string>();
    
    
    static public GameMessageManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new GameMessageManager();
        }
        return mInstance;
    }

    GameMessageManager()
    {
        LoadTable();
    }

    virtual public string GetString(int key)
    {
        // An unknown id yields an empty string rather than an exception.
        if (!mDictGameMessage.ContainsKey(key))
            return string.Empty;
        else
            return mDictGameMessage[key];
    }

    void LoadTable()
    {
        Csv csv = new Csv(CONFIG_PATH);
        
        if(!csv.CanRead()) return;
        
        while (csv.CanRead())
        {
            int key = csv.ReadInt();
            // Each row is an id followed by its text; on a duplicate id the first text is kept and
            // the id is logged as an error.
            if (!mDictGameMessage.ContainsKey(key))
                mDictGameMessage.Add(key, csv.ReadString());
            else
                Debug.LogError(key);
            csv.NextLine();
        }

        csv.Close();
        csv = null;
    }

    virtual public void Main()
    {
    }
}
