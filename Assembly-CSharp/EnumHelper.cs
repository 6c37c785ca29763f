/*
 * Counts an enum's members and parses a name into an enum value.
 */
using System;

public class EnumHelper
{

    /// <summary>
    /// 获取枚举成员的个数
    /// </summary>
    public static int GetMenberCount<T>() where T : struct
    {
        Array arr = Enum.GetValues(typeof(T));
        return arr == null ? 0 : arr.Length;
    }

    //将string转换为相对应的枚举
    public static T StringToEnum<T>(string name, T defaultValue) where T : struct
    {
        T ret;
        try
        {
            // T must be an enum; Enum.Parse is case-sensitive, and a bad or null name is logged
            // and gives defaultValue.
            ret = (T)Enum.Parse(typeof(T), name);
        }
        catch (Exception e)
        {
            ret = defaultValue;
            UnityEngine.Debug.Log(e);
        }

        return ret;
    }
}
