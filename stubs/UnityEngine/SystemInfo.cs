// Stands in for the engine's SystemInfo: a plain device with fixed answers.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceName { get { return "Device"; } }
        public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef"; } }
    }
}
