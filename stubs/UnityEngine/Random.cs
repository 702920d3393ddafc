// Stand-in for UnityEngine.Random (Unity engine API): int Range excludes max, float Range includes it;
// seedable with InitState so runs repeat.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(12345);

        public static void InitState(int seed) { rng = new System.Random(seed); }

        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static float value => (float)rng.NextDouble();
        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = rng.NextDouble() * Math.PI * 2, r = Math.Sqrt(rng.NextDouble());
                return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r));
            }
        }
    }
}
