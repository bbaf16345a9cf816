// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (ILocalUser, IUserProfile, IScore): a local
// sign-in (Authenticate signs in the user named by env UNITY_SOCIAL_USER_ID, default "1000"); achievements and
// scores are kept in memory.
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

        sealed class Score : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
            public int rank { get; set; }
        }

        static LocalUser s_user = new LocalUser();
        static readonly Dictionary<string, double> s_achievements = new Dictionary<string, double>();
        static readonly Dictionary<string, Dictionary<string, long>> s_boards = new Dictionary<string, Dictionary<string, long>>();

        public static ILocalUser localUser { get { return s_user; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (s_user.authenticated)
                s_achievements[achievementID] = progress;
            if (callback != null)
                callback(s_user.authenticated);
        }

        // Keeps the user's best score on the board.
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (s_user.authenticated)
            {
                Dictionary<string, long> scores;
                if (!s_boards.TryGetValue(board, out scores))
                    s_boards[board] = scores = new Dictionary<string, long>();
                long old;
                if (!scores.TryGetValue(s_user.id, out old) || score > old)
                    scores[s_user.id] = score;
            }
            if (callback != null)
                callback(s_user.authenticated);
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            Dictionary<string, long> scores;
            IScore[] result = new IScore[0];
            if (s_boards.TryGetValue(leaderboardID, out scores))
                result = scores.OrderByDescending(p => p.Value)
                    .Select((p, i) => (IScore)new Score { userID = p.Key, value = p.Value, rank = i + 1 })
                    .ToArray();
            if (callback != null)
                callback(result);
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("[Social] achievements: " + string.Join(", ", s_achievements.Select(p => p.Key + " " + p.Value + "%")));
        }

        internal static void Reset()
        {
            s_user = new LocalUser();
            s_achievements.Clear();
            s_boards.Clear();
        }
    }
}
