/*
 * Serializable control data holding one page name that starts as an empty string.
 */
using System;

[Serializable]
public class GCD_StandaloneMain : GameCtrlData
{
    public string mOpenPageName;

    public GCD_StandaloneMain()
    {
        mOpenPageName = String.Empty;
    }
}
