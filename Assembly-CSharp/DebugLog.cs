/*
 * Wraps Unity's Debug.Log, LogError and LogWarning so each message is prefixed with the local
 * time; the Type overloads also prefix the type's name in parentheses. All overloads end in the
 * one taking a context object, which adds the time, so a typed message reads "[time] (TypeName)
 * message".
 */
using System;
using UnityEngine;

/// <summary>
/// 日志相关
/// </summary>
public class DebugLog
{
    private static string GetNowTimeString()
    {
        DateTime nowTime = DateTime.Now;
        // The slashes and colons in this format are replaced by the current culture's date and
        // time separators.
        return "[" + nowTime.ToString("yyyy/MM/dd HH:mm:ss") + "] ";
    }

    private static string GetClassName(Type type)
    {
        string typeName = type.ToString();

        return "(" + typeName + ") ";
    }

    public static void Log(object message)
    {
        Log(message, null);
    }

    public static void Log(Type type, object message)
    {
        string fillMessage = GetClassName(type) + message;
        Log(fillMessage, null);
    }

    public static void Log(object message, UnityEngine.Object context)
    {
        // message must not be null here, since ToString is called on it; the Type overloads pass a
        // non-null string even when their own message is null.
        string fillMessage = GetNowTimeString() + message.ToString();
        UnityEngine.Debug.Log(fillMessage, context);
    }

    public static void Error(object message)
    {
        Error(message, null);
    }
    public static void Error(Type type, object message)
    {
        string fillMessage = GetClassName(type) + message;
        Error(fillMessage, null);
    }

    public static void Error(object message, UnityEngine.Object context)
    {
        string fillMessage = GetNowTimeString() + message.ToString();
        UnityEngine.Debug.LogError(fillMessage, context);
    }

    public static void Warning(object message)
    {
        Warning(message, null);
    }
    public static void Warning(Type type, object message)
    {
        string fillMessage = GetClassName(type) + message;
        Warning(fillMessage, null);
    }

    public static void Warning(object message, UnityEngine.Object context)
    {
        string fillMessage = GetNowTimeString() + message.ToString();
        UnityEngine.Debug.LogWarning(fillMessage, context);
    }
}
