/*
 * Converts between strings and ints, uints, longs, floats, doubles, bools, string arrays, vectors,
 * quaternions and colors, logging through Unity and returning the caller's default when a value is
 * empty or won't parse. The numeric and bool array methods split on the caller's separator and
 * pass every piece through the matching single-value method, so a bad piece becomes the default
 * without failing the rest. Vectors, quaternions and colors always split on the comma in SEP_CHAR,
 * and Vector3ToString and QuaternionToString write the same comma-joined form that the parse
 * methods read.
 */
using System;
using UnityEngine;

/// <summary>
/// 各种类型转换函数
/// </summary>
public class ConvertHelper
{
    #region 数组分割字符

    /// <summary>
    /// 数组分割字符
    /// </summary>
    private static string SEP_STR = ",";

    /// <summary>
    /// Built from SEP_STR, so SEP_STR must stay declared above it: static fields initialize in text
    /// order, and reading it first would index a null string.
    /// </summary>
    private static char[] SEP_CHAR = new char[] { SEP_STR[0] };

    #endregion


    #region string to 基本类型

    /// <summary>
    /// int
    /// </summary>
    public static int StringToInt(string tempString, int defaultValue)
    {
        if (string.IsNullOrEmpty(tempString))
        {
            return defaultValue;
        }

        int res = 0;
        try
        {
            // Only a lowercase "0x" prefix switches to base 16, e.g. "0x1F" gives 31, while "0X1F"
            // stays base 10 and falls back to the default; in base 16 Convert reads the digits as
            // a two's complement bit pattern, so "0xFFFFFFFF" gives -1.
            int convBase = 10;
            //都转化成10进制
            if (tempString.TrimStart().StartsWith("0x"))
                convBase = 16;
            res = Convert.ToInt32(tempString, convBase);
        }
        catch (Exception e)
        {
            // Format and overflow errors both land here, so "abc" or "3000000000" logs twice and
            // gives the default.
            Debug.LogError(e.Message);
            Debug.LogError("Can not convert string:" + tempString + " to int.");
            res = defaultValue;
        }

        return res;
    }

    /// <summary>
    /// int[]
    /// </summary>
    public static int[] StringToIntArray(string tempString, int defaultValue, char separator)
    {
        // tempString must not be null, since Split is called before any check; Split always
        // returns at least one piece, and "1,,x" with default 0 gives [1, 0, 0].
        int[] res = null;
        string[] sArray = tempString.Split(separator);
        if (sArray.Length > 0)
        {
            res = new int[sArray.Length];
            for (int i = 0; i < res.Length; i++)
            {
                res[i] = ConvertHelper.StringToInt(sArray[i], defaultValue);
            }
        }

        return res;
    }

    /// <summary>
    /// uint
    /// </summary>
    public static uint StringToUInt(string tempString, uint defaultValue)
    {
        if (string.IsNullOrEmpty(tempString))
        {
            return defaultValue;
        }

        uint res = 0;
        try
        {
            // Hex input is read as an unsigned bit pattern, so "0xFFFFFFFF" gives 4294967295,
            // while a negative decimal such as "-1" is rejected and gives the default.
            int convBase = 10;
            //都转化成10进制
            if (tempString.TrimStart().StartsWith("0x"))
                convBase = 16;
            res = Convert.ToUInt32(tempString, convBase);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            // Unlike StringToInt, only the exception message is logged, not the input string.
            res = defaultValue;
        }

        return res;
    }

    /// <summary>
    /// uint[]
    /// </summary>
    public static uint[] StringToUIntArray(string tempString, uint defaultValue, char separator)
    {
        uint[] res = null;
        // Same splitting rules as StringToIntArray, with each piece parsed as a uint.
        string[] sArray = tempString.Split(separator);
        if (sArray.Length > 0)
        {
            res = new uint[sArray.Length];
            for (int i = 0; i < res.Length; i++)
            {
                res[i] = ConvertHelper.StringToUInt(sArray[i], defaultValue);
            }
        }

        return res;
    }

    /// <summary>
    /// Int64
    /// </summary>
    public static Int64 StringToInt64(string tempString, Int64 defaultValue)
    {
        if (string.IsNullOrEmpty(tempString))
        {
            return defaultValue;
        }

        long res = 0;
        try
        {
            int convBase = 10;
            //都转化成10进制
            if (tempString.TrimStart().StartsWith("0x"))
                convBase = 16;
            // Hex input of up to 16 digits is read as a 64-bit pattern, so "0x8000000000000000"
            // gives long.MinValue.
            res = Convert.ToInt64(tempString, convBase);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            res = defaultValue;
        }

        return res;
    }

    /// <summary>
    /// Int64[]
    /// </summary>
    public static Int64[] StringToInt64Array(string tempString, Int64 defaultValue, char separator)
    {
        Int64[] res = null;
        string[] sArray = tempString.Split(separator);
        if (sArray.Length > 0)
        {
            res = new Int64[sArray.Length];
            for (int i = 0; i < res.Length; i++)
            {
                res[i] = ConvertHelper.StringToInt64(sArray[i], defaultValue);
            }
        }

        return res;
    }

    /// <summary>
    /// float
    /// </summary>
    public static float StringToFloat(string tempString, float defaultValue)
    {
        if (string.IsNullOrEmpty(tempString))
        {
            return defaultValue;
        }

        try
        {
            // Convert.ToSingle reads with the current culture's number format and has no hex
            // branch, so "0x10" gives the default and the decimal mark it expects depends on the
            // culture.
            float res = Convert.ToSingle(tempString);
            return res;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return defaultValue;
        }
    }

    /// <summary>
    /// float[]
    /// </summary>
    public static float[] StringToFloatArray(string tempString, float defaultValue, char separator)
    {
        float[] res = null;
        string[] sArray = tempString.Split(separator);
        if (sArray.Length > 0)
        {
            res = new float[sArray.Length];
            for (int i = 0; i < res.Length; i++)
            {
                res[i] = ConvertHelper.StringToFloat(sArray[i], defaultValue);
            }
        }

        return res;
    }

    /// <summary>
    /// double
    /// </summary>
    public static double StringToDouble(string tempString, double defaultValue)
    {
        if (string.IsNullOrEmpty(tempString))
        {
            return defaultValue;
        }

        try
        {
            // Same culture rules as StringToFloat, kept at double precision.
            double res = Convert.ToDouble(tempString);
            return res;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return defaultValue;
        }
    }

    /// <summary>
    /// double[]
    /// </summary>
    public static double[] StringToDoubleArray(string tempString, double defaultValue, char separator)
    {
        double[] res = null;
        string[] sArray = tempString.Split(separator);
        if (sArray.Length > 0)
        {
            res = new double[sArray.Length];
            for (int i = 0; i < res.Length; i++)
            {
                res[i] = ConvertHelper.StringToDouble(sArray[i], defaultValue);
            }
        }

        return res;
    }

    /// <summary>
    /// string
    /// </summary>
    public static string StringToString(string tempString, string defaultValue)
    {
        // Only null or empty falls back; whitespace such as " " is returned unchanged.
        if (string.IsNullOrEmpty(tempString))
        {
            return defaultValue;
        }

        return tempString;
    }

    /// <summary>
    /// string[]
    /// </summary>
    public static string[] StringToStringArray(string tempString, string defaultValue, char separator)
    {
        string[] res = null;
        // Pieces are returned as Split made them, empty ones included, so "a,,b" gives ["a", "",
        // "b"].
        string[] sArray = tempString.Split(separator);
        if (sArray.Length > 0)
        {
            res = sArray;
        }

        return res;
    }

    /// <summary>
    /// bool
    /// </summary>
    public static bool StringToBool(string tempString, bool defaultValue)
    {
        if (string.IsNullOrEmpty(tempString))
        {
            return defaultValue;
        }

        try
        {
            // Convert.ToBoolean accepts "true" or "false" in any letter case, so "1", "0" or "yes"
            // logs an error and gives the default.
            bool res = Convert.ToBoolean(tempString);
            return res;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return defaultValue;
        }
    }
    /// <summary>
    /// bool[]
    /// </summary>
    public static bool[] StringToBoolArray(string tempString, bool defaultValue, char separator)
    {
        bool[] res = null;
        // In "true,1" the second piece becomes the default while the first still parses.
        string[] sArray = tempString.Split(separator);
        if (sArray.Length > 0)
        {
            res = new bool[sArray.Length];
            for (int i = 0; i < res.Length; i++)
            {
                res[i] = ConvertHelper.StringToBool(sArray[i], defaultValue);
            }
        }

        return res;
    }
    #endregion

    #region string to unity类型

    /// <summary>
    /// Vector3   
    /// "1.1,2.1,3"==>new Vector3(1.1f,2.1f,3f)
    /// </summary>
    public static Vector3 StringToVector3(string tempString, Vector3 defaultValue)
    {
        if (string.IsNullOrEmpty(tempString))
        {
            return defaultValue;
        }

        Vector3 res = Vector3.zero;
        try
        {
            string[] sArray = tempString.Split(SEP_CHAR);
            // Any count other than three, such as "1,2", returns the default without logging,
            // while a piece that won't parse as a float logs and returns the default.
            if (sArray.Length != 3)
            {
                return defaultValue;
            }
            res.x = Convert.ToSingle(sArray[0]);
            res.y = Convert.ToSingle(sArray[1]);
            res.z = Convert.ToSingle(sArray[2]);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            res = defaultValue;
        }

        return res;
    }

    /// <summary>
    /// Quaternion    
    /// "1.1,2.1,3,2"==>new Quaternion(1.1f,2.1f,3f,2)
    /// </summary>
    public static Quaternion StringToQuaternion(string tempString, Quaternion defaultValue)
    {
        if (string.IsNullOrEmpty(tempString))
        {
            return defaultValue;
        }

        Quaternion res = Quaternion.identity;
        try
        {
            string[] sArray = tempString.Split(SEP_CHAR);
            // Exactly four pieces are required; values are stored as given in x, y, z, w order
            // with no normalization, so "0,0,0,2" stays a non-unit quaternion.
            if (sArray.Length != 4)
            {
                return defaultValue;
            }
            res.x = Convert.ToSingle(sArray[0]);
            res.y = Convert.ToSingle(sArray[1]);
            res.z = Convert.ToSingle(sArray[2]);
            res.w = Convert.ToSingle(sArray[3]);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            res = defaultValue;
        }

        return res;
    }

    /// <summary>
    /// Color
    /// 颜色值用在Unity中取值范围是 0~1  
    /// "1.1,2.1,0,3.4"==>new Color(1.1f,2.1f,0f,3.4f)
    /// </summary>
    public static Color StringToColor(string tempString, Color defaultValue)
    {
        if (string.IsNullOrEmpty(tempString))
        {
            return defaultValue;
        }

        // Starts from black (0,0,0,1) because fewer than four pieces only overwrite the leading
        // channels: "1,0.5" gives red 1, green 0.5, blue 0 and alpha 1.
        Color res = Color.black;
        int colorCount = 4;
        try
        {
            string[] sArray = tempString.Split(SEP_CHAR);
            if (sArray.Length <= 0 || sArray.Length > colorCount)
            {
                return defaultValue;
            }
            for (int i = 0; i < sArray.Length; i++)
            {
                // Color's indexer maps 0 to r, 1 to g, 2 to b and 3 to a; values are not clamped,
                // so keeping them within 0 to 1 is up to the input.
                res[i] = Convert.ToSingle(sArray[i]);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            res = defaultValue;
        }

        return res;
    }

    /// <summary>
    /// Color
    /// 通常颜色值范围是0~255  
    /// "111,222,0,34"==>new Color(111f/255f,222f/255f,0f/255,34f/255)
    /// </summary>
    public static Color StringToColorByte(string tempString, Color defaultValue)
    {
        if (string.IsNullOrEmpty(tempString))
        {
            return defaultValue;
        }
        
        Color res = Color.black;
        int colorCount = 4;
        try
        {
            string[] sArray = tempString.Split(SEP_CHAR);
            if (sArray.Length <= 0 || sArray.Length > colorCount)
            {
                return defaultValue;
            }
            byte temp = 0;
            for (int i = 0; i < sArray.Length; i++)
            {
                // Each piece must be a whole number from 0 to 255; "256" or "1.5" throws, and the
                // whole color becomes the default even if earlier channels were already set.
                temp = Convert.ToByte(sArray[i]);
                // Scales into the 0 to 1 range, e.g. "111,222" gives about (0.435, 0.871, 0, 1),
                // with blue and alpha kept from black.
                res[i] = ((float)temp / 255f);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            res = defaultValue;
        }

        return res;
    }
    #endregion

    #region 基础类型 to string

    /// <summary>
    /// int to string
    /// </summary>
    public static string IntToString(int val)
    {
        return Convert.ToString(val);
    }

    public static string IntToString(int val, string defaultValue)
    {
        string res = string.Empty;
        try
        {
            res = Convert.ToString(val);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            res = defaultValue;
        }
        return res;
    }

    /// <summary>
    /// uint to string
    /// </summary>
    public static string UIntToString(uint val)
    {
        return Convert.ToString(val);
    }

    public static string UIntToString(uint val, string defaultValue)
    {
        string res = string.Empty;
        try
        {
            res = Convert.ToString(val);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            res = defaultValue;
        }
        return res;
    }

    /// <summary>
    /// Int16(short) to string
    /// </summary>
    public static string Int16ToString(Int16 val)
    {
        return Convert.ToString(val);
    }

    /// <summary>
    /// UInt16(short) to string
    /// </summary>
    public static string UInt16ToString(UInt16 val)
    {
        return Convert.ToString(val);
    }

    /// <summary>
    /// Int64(long) to string
    /// </summary>
    public static string Int64ToString(Int64 val)
    {
        return Convert.ToString(val);
    }

    /// <summary>
    /// float to string
    /// </summary>
    public static string FloatToString(float val)
    {
        // Formats with the current culture, so Vector3ToString and QuaternionToString rely on the
        // culture's decimal mark not being the comma in SEP_STR.
        return Convert.ToString(val);
    }

    /// <summary>
    /// double to string
    /// </summary>
    public static string DoubleToString(double val)
    {
        return Convert.ToString(val);
    }

    /// <summary>
    /// bool to string
    /// </summary>
    public static string BoolToString(bool val)
    {
        return Convert.ToString(val);
    }

    #endregion

    #region unity类型 to string

    /// <summary>
    /// Vector3==>"1.1,2.1,3"
    /// </summary>
    public static string Vector3ToString(Vector3 val)
    {
        string x = FloatToString(val.x);
        string y = FloatToString(val.y);
        string z = FloatToString(val.z);
        // Example: (1.1, 2.1, 3) becomes "1.1,2.1,3", which StringToVector3 splits back into three
        // floats.
        string res = x + SEP_STR + y + SEP_STR + z;
        return res;
    }

    /// <summary>
    /// Quaternion==>"1.1,2.1,3,2"
    /// </summary>
    public static string QuaternionToString(Quaternion val)
    {
        string x = FloatToString(val.x);
        string y = FloatToString(val.y);
        string z = FloatToString(val.z);
        string w = FloatToString(val.w);
        // Components are written in x, y, z, w order, the order StringToQuaternion reads them.
        string res = x + SEP_STR + y + SEP_STR + z + SEP_STR + w;
        return res;
    }

    #endregion

}
