// Stand-in for Unity's UnityEngine.Social (plain C# replacement, not Unity; no leaderboard or achievement service).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// A local social platform: the local user signs in, reported scores and achievement progress are kept in memory,
    /// and the leaderboard and achievement screens are logged with Debug.Log. Reports before sign-in fail, as Unity's do.
    /// </summary>
    public static class Social
    {
        private static LocalUser s_LocalUser = new LocalUser();
        private static readonly Dictionary<string, List<long>> s_Scores = new Dictionary<string, List<long>>();
        private static readonly Dictionary<string, double> s_Progress = new Dictionary<string, double>();

        public static ILocalUser localUser
        {
            get { return s_LocalUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!VerifyUser(callback))
            {
                return;
            }
            if (!s_Scores.ContainsKey(board))
            {
                s_Scores[board] = new List<long>();
            }
            s_Scores[board].Add(score);
            Debug.Log("Social: score " + score + " reported to leaderboard " + board);
            callback?.Invoke(true);
        }

        /// <summary>Progress is a percentage (0..100); an achievement keeps its highest reported progress.</summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!VerifyUser(callback))
            {
                return;
            }
            double previous;
            s_Progress[achievementID] = s_Progress.TryGetValue(achievementID, out previous) ? Math.Max(previous, progress) : progress;
            Debug.Log("Social: progress " + progress + " reported to achievement " + achievementID);
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboard UI shown");
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social: achievements UI shown");
        }

        static bool VerifyUser(Action<bool> callback)
        {
            if (s_LocalUser.authenticated)
            {
                return true;
            }
            Debug.LogError("Social: the local user must authenticate first");
            callback?.Invoke(false);
            return false;
        }

        internal static void Reset()
        {
            s_LocalUser = new LocalUser();
            s_Scores.Clear();
            s_Progress.Clear();
        }
    }
}
