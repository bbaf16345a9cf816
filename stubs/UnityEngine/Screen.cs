// Stand-in for UnityEngine.Screen: a 1920x1080 phone screen; SetResolution changes what it reports.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
        }

        internal static void Reset()
        {
            width = 1920;
        }
    }
}
