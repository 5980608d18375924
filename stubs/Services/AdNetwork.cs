// Stand-in for the ad network SDK: a rewarded video (loaded flag, shown = watched) and an interstitial.
using System;
using UnityEngine;

namespace AdNetwork
{
    /// <summary>
    /// The ad network: a rewarded video that reports loaded while the flag is on (a test may clear
    /// it) and, shown, calls back as watched; an interstitial that is logged and counted.
    /// </summary>
    public static class Ads
    {
        public static bool IsRewardedVideoLoaded = true;

        public static int InterstitialsShown;

        public static void ShowRewardedVideo(string placement, Action onWatched)
        {
            Debug.Log("Ads: rewarded video " + placement + " watched");
            onWatched();
        }

        public static void ShowInterstitial(string placement)
        {
            InterstitialsShown++;
            Debug.Log("Ads: interstitial " + placement + " shown");
        }
    }
}
