// Stands in for the Unity engine's Social API: a local player who signs in at once; reported scores and progress are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalUser user = new LocalUser();
        private static readonly Dictionary<string, List<IScore>> scores = new Dictionary<string, List<IScore>>();
        private static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!scores.TryGetValue(board, out List<IScore> list))
            {
                list = new List<IScore>();
                scores[board] = list;
            }
            list.Add(new Score(score));
            callback(true);
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            callback(scores.TryGetValue(leaderboardID, out List<IScore> list) ? list.ToArray() : new IScore[0]);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Social.progress[achievementID] = progress;
            callback(true);
        }

        /// <summary>
        /// Empty here, unlike Unity, which opens the platform's achievements screen.
        /// </summary>
        public static void ShowAchievementsUI()
        {
        }

        /// <summary>
        /// Empty here, unlike Unity, which opens the leaderboard screen.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
        }
    }
}
