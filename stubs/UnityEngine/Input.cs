// Stand-in for UnityEngine.Input and KeyCode: keys pressed by the host (EngineHost.PressKey) count as released
// during the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        static HashSet<KeyCode> s_next = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_frame = new HashSet<KeyCode>();

        public static bool GetKeyUp(KeyCode key)
        {
            return s_frame.Contains(key);
        }

        internal static void Press(KeyCode key)
        {
            s_next.Add(key);
        }

        internal static void BeginFrame()
        {
            s_frame = s_next;
            s_next = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            s_next.Clear();
            s_frame.Clear();
        }
    }
}
