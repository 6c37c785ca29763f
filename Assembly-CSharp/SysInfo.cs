/*
 * Static wrappers returning Unity's device unique identifier and device name.
 */
using UnityEngine;

[System.Serializable]
public class SysInfo
{
    public SysInfo()
    {

    }
    public static string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }
    public static string GetDeviceName()
    {
        return SystemInfo.deviceName;
    }

    public virtual void Main()
    {
    }
}
