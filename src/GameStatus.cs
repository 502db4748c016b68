/*
 * Static flags and a package name shared across scenes for the whole run.
 */
using UnityEngine;

public static class GameStatus
{
    public static bool playing = false;

    public static bool noAds = false;

    public static bool fromBack = false;

    public static string AndroidPackageName="com.driving.bus.simulator";
}
