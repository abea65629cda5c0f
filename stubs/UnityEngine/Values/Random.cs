// Stand-in for UnityEngine's Random (the Unity engine is not available here).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        /// <summary>
        /// A seed here gives System.Random's sequence, not the numbers Unity gives for the same
        /// seed.
        /// </summary>
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static float value => (float)(generator.Next() / (double)(int.MaxValue - 1));

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            if (maxExclusive < minInclusive)
            {
                return maxExclusive + 1 + generator.Next(minInclusive - maxExclusive);
            }
            return generator.Next(minInclusive, maxExclusive);
        }
    }
}
