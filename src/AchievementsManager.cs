/*
 * Unlocks Google Play Games achievements through GooglePlayGamesScript.UnlockAchievement, with one
 * fixed id string per method or per case. Each parameterless method unlocks a single achievement,
 * while balloon and challenge map an index to its own id. Nothing here records what was already
 * unlocked, so callers decide when each call is made, and a repeated call sends the same id again.
 */
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Static only, so callers reach it without an instance or a scene object.
/// </summary>
public static class AchievementsManager
{
    /// <summary>
    /// The five parameterless methods differ only in the id they pass; each method name repeats the
    /// suffix of its id.
    /// </summary>
    public static void m100()
    {
        GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_M100");
    }

    public static void m500()
    {
        GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_M500");
    }

    public static void m1000()
    {
        GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_M1000");
    }

    public static void m1500()
    {
        GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_M1500");
    }

    public static void m2000()
    {
        GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_M2000");
    }

    /// <summary>
    /// Valid indexes are 0 to 9. Any other value matches no case and unlocks nothing, without an
    /// error.
    /// </summary>
    public static void balloon(int id)
    {
        switch (id)
        {
            // Case n passes the id ending in n, so a new balloon index needs a matching case and
            // id added together.
            case 0:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BALLOON_0");
                break;
            case 1:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BALLOON_1");
                break;
            case 2:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BALLOON_2");
                break;
            case 3:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BALLOON_3");
                break;
            case 4:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BALLOON_4");
                break;
            case 5:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BALLOON_5");
                break;
            case 6:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BALLOON_6");
                break;
            case 7:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BALLOON_7");
                break;
            case 8:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BALLOON_8");
                break;
            case 9:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_BALLOON_9");
                break;
        }
    }

    /// <summary>
    /// Same pattern as balloon for indexes 0 to 19; an index outside that range, such as 20 or -1,
    /// is ignored.
    /// </summary>
    public static void challenge(int id)
    {
        switch (id)
        {
            // A new challenge needs its own case here, because indexes without a case are skipped
            // without notice.
            case 0:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_0");
                break;
            case 1:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_1");
                break;
            case 2:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_2");
                break;
            case 3:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_3");
                break;
            case 4:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_4");
                break;
            case 5:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_5");
                break;
            case 6:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_6");
                break;
            case 7:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_7");
                break;
            case 8:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_8");
                break;
            case 9:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_9");
                break;
            // Two-digit indexes work the same way: index 10 passes the id ending in _10.
            case 10:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_10");
                break;
            case 11:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_11");
                break;
            case 12:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_12");
                break;
            case 13:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_13");
                break;
            case 14:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_14");
                break;
            case 15:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_15");
                break;
            case 16:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_16");
                break;
            case 17:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_17");
                break;
            case 18:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_18");
                break;
            case 19:
                GooglePlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID_CHALLENGE_19");
                break;
        }
    }
}
