// Stand-in for UnityEngine.Mathf.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only a handful of Unity's Mathf members, computed as Unity does.
    /// </summary>
    public static class Mathf
    {
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }

        // Goes from 0 up to length and back, repeating.
        public static float PingPong(float t, float length)
        {
            float span = length * 2f;
            float r = t - (float)Math.Floor(t / span) * span;
            return length - Math.Abs(r - length);
        }
    }
}
