// Stands in for the engine's Handheld: the phone's vibrator, which here does nothing.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
