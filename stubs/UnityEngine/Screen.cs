// Stands in for the engine's Screen: the 1200 x 720 screen the game lays out for.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1200; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
