// Stand-in for the Kidoz SDK (an ad service, not rebuilt): one interstitial and one rewarded ad can be
// ready at a time; a shown ad is used up. Its events carry a string, as the adapters expect.
using System;

namespace KidozSDK
{
    public static class Kidoz
    {
        static bool initialised, interstitialLoaded, rewardedLoaded;

        public static event Action<string> initSuccess, interstitialOpen, interstitialClose, interstitialReady,
            interstitialOnLoadFail, interstitialOnNoOffers, rewardedOpen, rewardedClose, rewardedReady,
            rewardedOnLoadFail, rewardedOnNoOffers, onRewardedDone, onRewardedVideoStarted;

        public static bool isInitialised() => initialised;

        public static void init(string appKey, string developerID)
        {
            initialised = true;
            initSuccess?.Invoke(appKey);
        }

        /// <summary>Fails before init; with an ad already ready there are no more offers.</summary>
        public static void loadInterstitialAd(bool autoShow)
        {
            if (!initialised) interstitialOnLoadFail?.Invoke("not initialised");
            else if (interstitialLoaded) interstitialOnNoOffers?.Invoke("interstitial");
            else
            {
                interstitialLoaded = true;
                interstitialReady?.Invoke("interstitial");
            }
        }

        public static void loadRewardedAd(bool autoShow)
        {
            if (!initialised) rewardedOnLoadFail?.Invoke("not initialised");
            else if (rewardedLoaded) rewardedOnNoOffers?.Invoke("rewarded");
            else
            {
                rewardedLoaded = true;
                rewardedReady?.Invoke("rewarded");
            }
        }

        /// <summary>1 when an ad was shown, 0 when none was ready.</summary>
        public static int showInterstitial()
        {
            if (!interstitialLoaded) return 0;
            interstitialLoaded = false;
            interstitialOpen?.Invoke("interstitial");
            interstitialClose?.Invoke("interstitial");
            return 1;
        }

        public static int showRewarded()
        {
            if (!rewardedLoaded) return 0;
            rewardedLoaded = false;
            rewardedOpen?.Invoke("rewarded");
            onRewardedVideoStarted?.Invoke("rewarded");
            onRewardedDone?.Invoke("rewarded");
            rewardedClose?.Invoke("rewarded");
            return 1;
        }

        internal static void Reset()
        {
            initialised = interstitialLoaded = rewardedLoaded = false;
            initSuccess = interstitialOpen = interstitialClose = interstitialReady = interstitialOnLoadFail = interstitialOnNoOffers = null;
            rewardedOpen = rewardedClose = rewardedReady = rewardedOnLoadFail = rewardedOnNoOffers = onRewardedDone = onRewardedVideoStarted = null;
        }
    }
}
