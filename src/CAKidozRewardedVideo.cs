/*
 * Adapts the Kidoz rewarded video to the AdNetwork interface, in the same way as the interstitial
 * adapter. initialize starts the SDK if needed and subscribes the handlers, requestAd loads an ad,
 * and showAd plays it. The handlers keep isAdLoaded and report ready, failure, shown and
 * completion to ConsoliAds.Instance. Closing the ad starts the next load rather than reporting a
 * close.
 */
using UnityEngine;

public class CAKidozRewardedVideo : AdNetwork {
    bool isAdLoaded;

    #region implemented abstract members of ConsoliAds

    public CAKidozRewardedVideo () {
	}

	public override void initialize (string gameObjectName,string uniqueDeviceID)
	{
        if (!KidozSDK.Kidoz.isInitialised())
        {
            KidozSDK.Kidoz.init(appKey, developerID);
        }

        SetListeners();
    }

    public override bool showAd(int sceneID) {
        // Only an SDK result of 1 counts as shown.
        return KidozSDK.Kidoz.showRewarded() == 1;
    }

	public override bool IsAdAvailable (int sceneID)
	{
        return true;
    }

    public override void LoadAdForScene (int sceneID)
	{
	}

    public override void requestAd (int sceneID)
	{
        KidozSDK.Kidoz.loadRewardedAd(false);        
    }

    private void SetListeners() {
        KidozSDK.Kidoz.initSuccess += onKidozInitSuccess;
        KidozSDK.Kidoz.onRewardedDone += onRewardedDone;
        KidozSDK.Kidoz.onRewardedVideoStarted += onRewardedVideoStarted;
        KidozSDK.Kidoz.rewardedOpen += rewardedOpen;
        KidozSDK.Kidoz.rewardedClose += rewardedClose;
        KidozSDK.Kidoz.rewardedReady += rewardedReady;
        KidozSDK.Kidoz.rewardedOnLoadFail += rewardedOnLoadFail;
        KidozSDK.Kidoz.rewardedOnNoOffers += rewardedOnNoOffers;
    }

    /// <summary>
    /// Completion clears the loaded flag, so an open before the next ready event is not reported as
    /// shown.
    /// </summary>
    void onRewardedDone(string value)
    {
        isAdLoaded = false;
        ConsoliAds.Instance.onRewardedVideoAdCompleted(type);
    }

    void onRewardedVideoStarted(string value)
    { }

    void rewardedOpen(string value)
    {
        if (isAdLoaded)
        {
            ConsoliAds.Instance.onRewardedVideoAdShown(type);
        }
    }

    void rewardedClose(string value)
    {
        // Requests the next rewarded ad right away, so a load is under way after each close.
        KidozSDK.Kidoz.loadRewardedAd(false);        
    }

    void rewardedReady(string value)
    {
        isAdLoaded = true;
        ConsoliAds.Instance.onAdRequested(type);
    }

    void rewardedOnLoadFail(string value)
    {
        isAdLoaded = false;
        ConsoliAds.Instance.onAdRequestFailed(type);
   }

    void rewardedOnNoOffers(string value)
    {
        ConsoliAds.Instance.onAdRequestFailed(type);
    }

    void onKidozInitSuccess(string value)
    { }

    #endregion
}
