// Stand-in for the Unity engine: Random, a seedable xorshift128 generator.
using System;

namespace UnityEngine
{
    public static class Random
    {
        /// <summary>The generator's four words.</summary>
        private struct State
        {
            private uint s0;
            private uint s1;
            private uint s2;
            private uint s3;

            internal State(uint s0, uint s1, uint s2, uint s3)
            {
                this.s0 = s0;
                this.s1 = s1;
                this.s2 = s2;
                this.s3 = s3;
            }

            internal uint Next()
            {
                uint t = s0 ^ (s0 << 11);
                s0 = s1;
                s1 = s2;
                s2 = s3;
                s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
                return s3;
            }
        }

        private static State current = Seeded(Environment.TickCount);

        public static void InitState(int seed)
        {
            current = Seeded(seed);
        }

        private static State Seeded(int seed)
        {
            uint s0 = (uint)seed;
            uint s1 = s0 * 1812433253u + 1u;
            uint s2 = s1 * 1812433253u + 1u;
            uint s3 = s2 * 1812433253u + 1u;
            return new State(s0, s1, s2, s3);
        }

        /// <summary>A float in 0..1, both ends included.</summary>
        public static float value => (current.Next() & 0x7FFFFFu) / 8388607f;

        /// <summary>A float in min..max, both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return Mathf.LerpUnclamped(minInclusive, maxInclusive, value);
        }

        /// <summary>An int from min up to but not including max (min when they are equal).</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
            {
                return (int)(minInclusive + current.Next() % (uint)(maxExclusive - minInclusive));
            }
            if (minInclusive > maxExclusive)
            {
                return (int)(minInclusive - current.Next() % (uint)(minInclusive - maxExclusive));
            }
            return minInclusive;
        }
    }
}
