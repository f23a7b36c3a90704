// Engine stand-in (Unity): Mathf, Random and Time, as far as the game uses them.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
    }

    public static class Random
    {
        static readonly System.Random rnd = new System.Random();

        // min inclusive, max exclusive (max itself when the two are equal)
        public static int Range(int min, int max) { return min < max ? rnd.Next(min, max) : min; }

        public static float value { get { return (float)rnd.NextDouble(); } }

        // both ends inclusive
        public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = rnd.NextDouble() * 2 * Math.PI, r = Math.Sqrt(rnd.NextDouble());
                return new Vector2((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)));
            }
        }
    }

    public static class Time
    {
        internal static float m_Time, m_DeltaTime;
        internal static int frameCount;

        // game time: the sum of the frames' deltaTime
        public static float time { get { return m_Time; } }
        public static float deltaTime { get { return m_DeltaTime; } }
        public static float fixedDeltaTime { get { return 0.02f; } }

        // the real clock; with EngineHost.FastTime it also counts the frames' time
        public static float realtimeSinceStartup { get { return (float)EngineHost.RealTime; } }
    }
}
