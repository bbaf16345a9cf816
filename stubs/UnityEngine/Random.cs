// Stand-in for UnityEngine.Random.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_random = new System.Random();

        // Max is exclusive for ints, as in Unity.
        public static int Range(int min, int max)
        {
            return min >= max ? min : s_random.Next(min, max);
        }

        // Both ends inclusive, as in Unity.
        public static float Range(float min, float max)
        {
            return min + (float)s_random.NextDouble() * (max - min);
        }
    }
}
