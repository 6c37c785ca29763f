/*
 * Splits a code string into letter keys and integer values: each uppercase letter starts a key,
 * and the characters up to the next uppercase letter form its number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActiveHelper
{
    /// <summary>
    /// Null or empty input gives null; "A12B3" gives A=12 and B=3, with B added after the loop
    /// since no later letter flushes it, and a repeated letter keeps its first value.
    /// </summary>
    public static Dictionary<string, int> DecodeActiveCode(string str)
    {
        if (string.IsNullOrEmpty(str))
            return null;

        string key = string.Empty;
        string val = string.Empty;

        Dictionary<string, int> codes = new Dictionary<string, int>();
        foreach (char c in str)
        {
            if (c >= 'A' && c <= 'Z')
            {
                if (!string.IsNullOrEmpty(key))
                {
                    try
                    {
                        int valInt = Convert.ToInt32(val);
                        if (!codes.ContainsKey(key))
                        {
                            codes.Add(key, valInt);
                        }
                    }
                    catch (Exception e)
                    {
                        // A value that won't convert, such as one containing lowercase letters, is
                        // logged and the loop moves on to the next character.
                        Debug.LogError(e.Message);
                        continue;
                    }
                    //全都清空
                    val = string.Empty;
                    key = string.Empty;
                }
                //重新赋值
                key = c.ToString();
            }
            else
            {
                if (val == null)
                    val = string.Empty;
                val += c;
            }
        }
        try
        {
            int valInt = Convert.ToInt32(val);
            if (!codes.ContainsKey(key))
            {
                codes.Add(key, valInt);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }


        return codes;
    }
}
