// Stand-in for the Play Games SDK: sign-in succeeds locally; achievement unlocks and the two UI
// screens print one line, and are refused with a printed line before sign-in.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        internal static PlayGamesPlatform instance;
        bool signedIn;

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        public static PlayGamesPlatform Activate() { return Instance; }

        public void Authenticate(Action<bool> callback)
        {
            if (!signedIn)
                Host.Print("Play Games: signed in");
            signedIn = true;
            callback(true);
        }

        bool Allowed(string what)
        {
            if (!signedIn)
                Host.Print("Play Games: not signed in, " + what + " refused");
            return signedIn;
        }

        /// <summary>
        /// The progress argument is ignored, so any value unlocks here, unlike the plugin, where a
        /// standard achievement unlocks only at 100.
        /// </summary>
        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            bool allowed = Allowed("achievement " + achievementId);
            if (allowed)
                Host.Print("Play Games: achievement " + achievementId + " unlocked");
            callback(allowed);
        }

        public void ShowAchievementsUI()
        {
            if (Allowed("achievements screen"))
                Host.Print("Play Games: achievements screen shown");
        }

        public void ShowLeaderboardUI()
        {
            if (Allowed("leaderboard screen"))
                Host.Print("Play Games: leaderboard screen shown");
        }
    }
}
