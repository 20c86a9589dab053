/*
 * Passes a request to show an ad straight to Unity Ads.
 */
using UnityEngine.Advertisements;

/// <summary>Shows ads</summary>
public static class AdsWrapper
{
    public static void ShowAds()
    {
        Advertisement.Show();
    }
}
