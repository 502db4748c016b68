/*
 * Ad state shared across scenes for the whole run: which network goes first for banners and
 * interstitials (set from the cross-promotion config), whether an interstitial is loaded or has
 * just been shown, whether the ads were preloaded, and the toggle that spaces interstitials out.
 */
public static class AdController
{
    public static bool AdmobFirstBanner = false;

    public static bool AdmobFirstInsterstitial = false;

    public static bool InterstitialLoaded = false;

    public static bool InterstitialShown = false;

    public static bool AdsPreloaded = false;

    public static bool ShowAdTime = false;
}
