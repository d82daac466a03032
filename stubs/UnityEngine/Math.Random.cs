// Stands in for Unity's Random: real math, as the game's scripts use it.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static int s_Seed = Environment.TickCount;
        /// <summary>
        /// Values come from System.Random, not Unity's own generator, so setting the same seed
        /// gives a different sequence of numbers than Unity would.
        /// </summary>
        private static System.Random s_Rng = new System.Random(s_Seed);

        public static int seed
        {
            get { return s_Seed; }
            set { s_Seed = value; s_Rng = new System.Random(value); }
        }

        public static void InitState(int seed) { Random.seed = seed; }

        // 0..1, both ends included.
        public static float value { get { return s_Rng.Next(0, 16777217) / 16777216f; } }

        public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (maxInclusive - minInclusive) * value; }

        // Max excluded; equal bounds return min; reversed bounds give (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            if (minInclusive < maxExclusive) return (int)s_Rng.NextInt64(minInclusive, maxExclusive);
            return (int)s_Rng.NextInt64((long)maxExclusive + 1, (long)minInclusive + 1);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float r = MathF.Sqrt(value);
                float theta = value * 2f * MathF.PI;
                return new Vector2(r * MathF.Cos(theta), r * MathF.Sin(theta));
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = value * 2f - 1f;
                float theta = value * 2f * MathF.PI;
                float r = MathF.Sqrt(MathF.Max(0f, 1f - z * z));
                return new Vector3(r * MathF.Cos(theta), r * MathF.Sin(theta), z);
            }
        }

        public static Vector3 insideUnitSphere { get { return onUnitSphere * MathF.Cbrt(value); } }

        // Uniformly distributed rotation (Shoemake's method).
        public static Quaternion rotation
        {
            get
            {
                float u1 = value, u2 = value * 2f * MathF.PI, u3 = value * 2f * MathF.PI;
                float a = MathF.Sqrt(1f - u1), b = MathF.Sqrt(u1);
                return new Quaternion(a * MathF.Sin(u2), a * MathF.Cos(u2), b * MathF.Sin(u3), b * MathF.Cos(u3));
            }
        }
    }
}
