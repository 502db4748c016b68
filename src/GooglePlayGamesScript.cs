/*
 * Signs in to Google Play Games and forwards the achievement and leaderboard calls to it.
 */
using GooglePlayGames;
using UnityEngine;

public static class GooglePlayGamesScript
{
    public static void StartGPGS()
    {
        PlayGamesPlatform.Activate();
        PlayGamesPlatform.Instance.Authenticate((bool success) => {
            Debug.Log("GPGS sign-in: " + success);
        });
    }

    public static void ShowLeaderboardUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public static void ShowAchievementsUI()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    public static void UnlockAchievement(string id)
    {
        PlayGamesPlatform.Instance.ReportProgress(id, 100.0, (bool success) => { });
    }
}
