// Stand-in for the ad and store-link service (AdsNetwork, AndroidModel), which cannot be had here:
// an ad is printed instead of shown, unless ads were removed by the purchase.
using System;
using UnityEngine;

public static class AdsNetwork
{
    /// <summary>
    /// Raised when a rewarded ad was watched to the end.
    /// </summary>
    public static event Action IncentiveAdReward;

    public static void ShowNonIncentiveAd(string network)
    {
        if (PlayerPrefs.GetString("RemoveAds") != "Yes")
        {
            Engine.Print("ad: " + network + " interstitial");
        }
    }

    public static void ShowIncentiveAd(string network)
    {
        Engine.Print("ad: " + network + " rewarded video, watched to the end");
        IncentiveAdReward?.Invoke();
    }
}

public static class AndroidModel
{
    public static void AdShowVideoAd()
    {
        if (PlayerPrefs.GetString("RemoveAds") != "Yes")
        {
            Engine.Print("ad: video");
        }
    }

    public static void AdNopLinker(string url)
    {
        Application.OpenURL(url);
    }
}
