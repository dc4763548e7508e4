// Stand-in for the sign-in service: Unity's Social API (UnityEngine.Social,
// UnityEngine.SocialPlatforms) and the Google Play Games plug-in that activates it. The player signs
// in at once; scores and achievement progress are kept and printed, the leaderboard and achievement
// screens print that they opened. No server is reached.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Hands every call to the active platform; before a plug-in activates one, signing in fails.
    /// </summary>
    public static class Social
    {
        private class NoPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback) { callback(false); }
            public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
            public void ShowLeaderboardUI() { }
            public void ShowAchievementsUI() { }
        }

        public static ISocialPlatform Active { get; set; } = new NoPlatform();

        /// <summary>
        /// Unity's Social has no Reset; this stub-only method puts back the default platform, whose
        /// sign-in and reports always answer false.
        /// </summary>
        internal static void Reset()
        {
            Active = new NoPlatform();
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }
    }
}

namespace GooglePlayGames
{
    /// <summary>
    /// The sign-in stand-in: keeps what was reported (Reports) and what was opened (Opened).
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private bool signedIn;

        public static PlayGamesPlatform Instance { get; private set; }

        public List<string> Reports { get; } = new List<string>();

        public List<string> Opened { get; } = new List<string>();

        public static PlayGamesPlatform Activate()
        {
            Instance = new PlayGamesPlatform();
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return this; } }

        public bool authenticated { get { return signedIn; } }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Console.WriteLine("[sign-in] player signed in");
            callback(true);
        }

        /// <summary>
        /// The score is kept and printed even before sign-in, with false passed to the callback in
        /// that case, whereas the real plug-in submits nothing for a player who has not signed in.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Record("score " + score + " to " + board);
            callback(signedIn);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Record("progress " + progress + " on " + achievementID);
            callback(signedIn);
        }

        public void ShowLeaderboardUI()
        {
            Opened.Add("leaderboard");
            Console.WriteLine("[sign-in] leaderboard opened");
        }

        public void ShowAchievementsUI()
        {
            Opened.Add("achievements");
            Console.WriteLine("[sign-in] achievements opened");
        }

        private void Record(string report)
        {
            Reports.Add(report);
            Console.WriteLine("[sign-in] " + report);
        }
    }
}
