// Stand-in for UnityEngine.Application (Unity 5.x API) and its enums RuntimePlatform, SystemLanguage,
// NetworkReachability. The device is an Android phone online; its language comes from env UNITY_SYSTEM_LANGUAGE,
// the bundle id from env UNITY_BUNDLE_IDENTIFIER.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        Android = 11,
    }

    public enum SystemLanguage
    {
        English = 10,
        Korean = 23,
        Unknown = 42,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE");
                if (string.IsNullOrEmpty(env))
                    return SystemLanguage.English;
                SystemLanguage lang;
                return Enum.TryParse(env, true, out lang) ? lang : SystemLanguage.Unknown;
            }
        }

        public static string bundleIdentifier
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("UNITY_BUNDLE_IDENTIFIER");
                return string.IsNullOrEmpty(env) ? "com.example.npunch" : env;
            }
        }

        // Loads at the end of the current frame the scene the host registered under this name.
        public static void LoadLevel(string name)
        {
            EngineHost.RequestLoad(name);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[OpenURL] " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("[Quit]");
            EngineHost.Quit();
        }
    }
}
