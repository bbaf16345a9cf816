// Stand-in for Unity Ads (UnityEngine.Advertisements: Advertisement, ShowOptions). Once initialized every
// placement is ready; showing an ad prints it and ends it at once with the result that env UNITY_ADS_RESULT
// names (Finished, Skipped or Failed; default Finished).
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode = false)
        {
            isInitialized = true;
            Debug.Log("[Ads] initialized, game id " + gameId + (testMode ? " (test mode)" : string.Empty));
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions options = null)
        {
            ShowResult result = ShowResult.Failed;
            if (isInitialized)
            {
                string env = Environment.GetEnvironmentVariable("UNITY_ADS_RESULT");
                if (string.IsNullOrEmpty(env) || !Enum.TryParse(env, true, out result))
                    result = ShowResult.Finished;
                Console.WriteLine("[Ads] " + placementId + " shown: " + result);
            }
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }
}
