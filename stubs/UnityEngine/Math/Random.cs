// Stand-in for the engine's Random: one shared generator over System.Random, restarted by seed.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random sGenerator = new System.Random();

        public static int seed
        {
            set { sGenerator = new System.Random(value); }
        }

        // 0..1, both ends included.
        public static float value
        {
            get { return (float)(sGenerator.Next(0, 0x1000001) / (double)0x1000000); }
        }

        // min..max, both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min up to max - 1; min when max is not above it.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return sGenerator.Next(min, max);
        }
    }
}
