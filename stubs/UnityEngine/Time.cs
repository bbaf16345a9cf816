// Stand-in for UnityEngine.Time: simulated time advanced by EngineHost's frames (nothing sleeps).
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_unscaledTime, s_fixedTime;
        internal static int s_fixedSteps;

        public static float time { get { return (float)s_time; } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return (float)s_unscaledTime; } }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Always 0.02 and read-only here, while Unity's fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float frameDuration)
        {
            frameCount++;
            unscaledDeltaTime = frameDuration;
            deltaTime = frameDuration * timeScale;
            s_time += deltaTime;
            s_unscaledTime += frameDuration;
        }

        internal static void Reset()
        {
            s_time = s_unscaledTime = s_fixedTime = 0;
            s_fixedSteps = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
