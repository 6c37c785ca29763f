/*
 * Singleton map from id to texture path, filled once from an XML config when the instance is
 * constructed. GetTelSpecialTexture loads and returns a texture only when PlayerRankerManager
 * reports IsTel and the id is in the table; otherwise it returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UiTelSpecialTexturePrefab : Singleton<UiTelSpecialTexturePrefab>
{
    private const string CONFIG_PATH = "config/fckingTel/fckingTel";

    public Dictionary<int, string> mDictTelSpecialTexture;

    public UiTelSpecialTexturePrefab()
    {
        mDictTelSpecialTexture = new Dictionary<int, string>();
        LoadTable();
    }

    public virtual Texture2D GetTelSpecialTexture(int id)
    {
        if (!PlayerRankerManager.Instance().IsTel())
        {
            return null;
        }
        return (!mDictTelSpecialTexture.ContainsKey(id)) ? null : ObjectLoader.LoadTexture2D(mDictTelSpecialTexture[id]);
    }

    private void LoadTable()
    {
        ConfigXml configXml = new ConfigXml(CONFIG_PATH);
        // An invalid config leaves the table empty, so every lookup then returns null.
        if (!configXml.IsValid())
        {
            return;
        }
        while (configXml.FindChildNode("item"))
        {
            int childAttrib_Int = configXml.GetChildAttrib_Int("id");
            string childAttrib = configXml.GetChildAttrib("path");
            // On duplicate ids, the first entry wins.
            if (!mDictTelSpecialTexture.ContainsKey(childAttrib_Int))
            {
                mDictTelSpecialTexture.Add(childAttrib_Int, childAttrib);
            }
        }
    }

    public virtual void Main()
    {
    }
}
