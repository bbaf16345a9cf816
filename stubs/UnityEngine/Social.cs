// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (ILocalUser, IUserProfile, IScore): a local
// sign-in (Authenticate signs in the user named by env UNITY_SOCIAL_USER_ID, default "1000"); achievements are
// kept in memory. The game reports no score, so every leaderboard is empty.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        int rank { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public string userName { get; set; } = "Uninitialized";
            public string id { get; set; } = "0";
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                string env = Environment.GetEnvironmentVariable("UNITY_SOCIAL_USER_ID");
                id = string.IsNullOrEmpty(env) ? "1000" : env;
                userName = "LocalUser" + id;
                authenticated = true;
                if (callback != null)
                    callback(true);
            }
        }

        static LocalUser s_user = new LocalUser();
        static readonly Dictionary<string, double> s_achievements = new Dictionary<string, double>();

        public static ILocalUser localUser { get { return s_user; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (s_user.authenticated)
                s_achievements[achievementID] = progress;
            if (callback != null)
                callback(s_user.authenticated);
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            // Always answers with an empty array and queries no platform, unlike Unity, which
            // loads the board's scores from the active social platform.
            if (callback != null)
                callback(new IScore[0]);
        }

        public static void ShowAchievementsUI()
        {
            // Writes the recorded progress to the console instead of opening the platform's
            // achievements screen as Unity does.
            Console.WriteLine("[Social] achievements: " + string.Join(", ", s_achievements.Select(p => p.Key + " " + p.Value + "%")));
        }

        internal static void Reset()
        {
            s_user = new LocalUser();
            s_achievements.Clear();
        }
    }
}
