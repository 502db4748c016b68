/*
 * Logs app events to the Facebook SDK. The component initializes the SDK on Awake and stays alive
 * across scene loads. Its static helpers each build a parameter dictionary for one event and send
 * it, and other scripts call them directly, such as the gallery on unlocks and the game controller
 * on level starts and tries.
 */
using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;

public class FacebookManager : MonoBehaviour
{
    /// <summary>
    /// Shared event-name strings; each value is spelled the same as its field name.
    /// </summary>
    public static string
    cross_interstitial_show = "cross_interstitial_show",
    cross_icons_show = "cross_icons_show",
    cross_exit_show = "cross_exit_show",

    cross_interstitial_click = "cross_interstitial_click",
    cross_icons_click = "cross_icons_click",
    cross_exit_click = "cross_exit_click",

    skip = "skip",
    coins = "coins",

    bottle1 = "bottle1",
    bottle2 = "bottle2"
    ;

    void Awake()
    {

        // Init runs asynchronously, so activation is logged either in InitCallback once init
        // succeeds or here at once when the SDK was already initialized earlier.
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }

        DontDestroyOnLoad(gameObject);

    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Pauses game time while the SDK covers the game, and restores normal speed of 1 when the game
    /// is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Sends the event with a value of 1 and no parameters.
    /// </summary>
    public static void RegisterAnalytic(string eventName)
    {
        FB.LogAppEvent(eventName, 1);
    }

    public static void RegisterRewardSuccess(string eventName)
    {
        // Each helper sends a fixed event name and stores the caller's string under one key, so
        // reports group by that value; level_tries adds a second key for the try count.
        var eventParams = new Dictionary<string, object>();
        eventParams["type"] = eventName;
        FB.LogAppEvent("rewarded_success", parameters: eventParams);
    }

    public static void RegisterPlayedBottle(string bottle)
    {
        var eventParams = new Dictionary<string, object>();
        eventParams["bottle"] = bottle;
        FB.LogAppEvent("played_bottle", parameters: eventParams);
    }

    public static void RegisterUnlockedBottle(string bottle)
    {
        var eventParams = new Dictionary<string, object>();
        eventParams["bottle"] = bottle;
        FB.LogAppEvent("unlocked_bottle", parameters: eventParams);
    }

    public static void RegisterLevelTries(string level, string tries)
    {
        var eventParams = new Dictionary<string, object>();
        eventParams["level_number"] = level;
        eventParams["tries"] = tries;
        FB.LogAppEvent("level_tries", parameters: eventParams);
    }
}
