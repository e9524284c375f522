// Stand-in for Unity's UnityEngine.Random: a xorshift128 generator, seeded by InitState; until
// then it starts from the fixed seed 1, so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        private static uint x, y, z, w;

        static Random()
        {
            InitState(1);
        }

        public static void InitState(int seed)
        {
            x = (uint)seed;
            y = x * 1812433253u + 1u;
            z = y * 1812433253u + 1u;
            w = z * 1812433253u + 1u;
        }

        private static uint Next()
        {
            uint t = x ^ (x << 11);
            x = y; y = z; z = w;
            w = w ^ (w >> 19) ^ t ^ (t >> 8);
            return w;
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value { get { return (Next() & 0x7FFFFFu) / 8388607f; } }

        /// <summary>An int in [min, max), or min when both are equal; (max, min] when max is lower.</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return (int)(min + Next() % (uint)(max - min));
            return (int)(min - Next() % (uint)(min - max));
        }
    }
}
