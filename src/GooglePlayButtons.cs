/*
 * Opens the Play Games leaderboard and achievements screens and unlocks one achievement, each
 * through a parameterless public method.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

public class GooglePlayButtons : MonoBehaviour
{


    public void ShowLeaderBoard()
    {
        GooglePlayGamesScript.ShowLeaderboardUI();
    }

    public void ShowAchievements()
    {
        GooglePlayGamesScript.ShowAchievementsUI();
    }

    /// <summary>
    /// Passes the same id as AchievementsManager.m100.
    /// </summary>
    public void getach100()
    {
        GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_M100");
    }
}
