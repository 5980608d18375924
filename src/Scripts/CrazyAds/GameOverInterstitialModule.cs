using System;
using UnityEngine;

namespace Scripts.CrazyAds
{
    /// <summary>
    /// Counts game overs and shows the ad network's interstitial every gameOversPerInterstitial of
    /// them, unless no-ads was bought.
    /// </summary>
    [Serializable]
    public class GameOverInterstitialModule
    {
        [SerializeField]
        private int gameOversPerInterstitial = 3;

        private int gameOvers;

        public void ShowInterstitial()
        {
            gameOvers++;
            if (gameOvers < gameOversPerInterstitial || ServiceProvider.GameManager.IsNoAdsPurchased())
            {
                return;
            }

            AdNetwork.Ads.ShowInterstitial("GameOver");
            gameOvers = 0;
        }

        /// <summary>
        /// A rewarded video stood in for the interstitial: the count starts over without an ad.
        /// </summary>
        public void TargetComplete()
        {
            gameOvers = 0;
        }
    }
}
