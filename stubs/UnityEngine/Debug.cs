// Stands in for the engine's Debug: each message is one line on standard output with its level.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }

        // The context object only marks the message in the engine's console.
        public static void Log(object message, Object context) { Write("Log", message); }
        public static void LogWarning(object message, Object context) { Write("Warning", message); }
        public static void LogError(object message, Object context) { Write("Error", message); }

        public static void LogException(Exception exception)
        {
            Write("Exception", exception.GetType().FullName + ": " + exception.Message + " " + exception.StackTrace);
        }

        private static void Write(string level, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine("[" + level + "] " + text.Replace("\r", "").Replace("\n", " | "));
        }
    }
}
