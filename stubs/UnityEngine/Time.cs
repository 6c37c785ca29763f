// Stands in for the engine's Time: each frame lasts 1/60 s times timeScale, so runs repeat
// exactly; fixed steps follow at fixedDeltaTime, and inside one deltaTime and time are the
// step's, as in the engine.
namespace UnityEngine
{
    public static class Time
    {
        internal const double FrameSeconds = 1.0 / 60.0;

        private static double sTime;
        private static double sDeltaTime;
        private static double sFixedTime;
        private static double sRealtime;
        private static int sFrameCount;
        private static bool sInFixedStep;
        private static float sTimeScale = 1f;
        private static float sFixedDeltaTime = 0.02f;

        public static float deltaTime { get { return sInFixedStep ? sFixedDeltaTime : (float)sDeltaTime; } }
        public static float time { get { return sInFixedStep ? (float)sFixedTime : (float)sTime; } }
        public static float realtimeSinceStartup { get { return (float)sRealtime; } }
        public static int frameCount { get { return sFrameCount; } }

        public static float fixedDeltaTime
        {
            get { return sFixedDeltaTime; }
            set { sFixedDeltaTime = value; }
        }

        public static float timeScale
        {
            get { return sTimeScale; }
            set { sTimeScale = value; }
        }

        internal static void BeginFrame()
        {
            sFrameCount++;
            sDeltaTime = FrameSeconds * sTimeScale;
            sTime += sDeltaTime;
            sRealtime += FrameSeconds;
        }

        // True while a fixed step is due; it then runs with the step's time.
        internal static bool BeginFixedStep()
        {
            if (sFixedDeltaTime <= 0f || sFixedTime + sFixedDeltaTime > sTime + 1e-9)
                return false;
            sFixedTime += sFixedDeltaTime;
            sInFixedStep = true;
            return true;
        }

        internal static void EndFixedStep() { sInFixedStep = false; }

        internal static void Reset()
        {
            sTime = 0;
            sDeltaTime = 0;
            sFixedTime = 0;
            sRealtime = 0;
            sFrameCount = 0;
            sInFixedStep = false;
            sTimeScale = 1f;
            sFixedDeltaTime = 0.02f;
        }
    }
}
