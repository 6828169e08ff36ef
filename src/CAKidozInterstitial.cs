/*
 * Adapts the Kidoz interstitial to the AdNetwork interface. initialize starts the SDK if needed
 * and subscribes the handlers, requestAd loads an ad, and showAd plays it. Kidoz events reach the
 * handlers, which track isAdLoaded and forward each outcome to ConsoliAds.Instance, so requestAd
 * must follow initialize for any result to be reported.
 */
using UnityEngine;

public class CAKidozInterstitial : AdNetwork {
    /// <summary>
    /// Set by the ready event and cleared on close or load failure. It decides whether an open is
    /// reported as shown.
    /// </summary>
    bool isAdLoaded;

    #region implemented abstract members of ConsoliAds

    public CAKidozInterstitial () {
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
        int retval = KidozSDK.Kidoz.showInterstitial();
        Debug.Log("public override bool showAd " + retval);
        // The SDK result counts as shown only when it equals 1.
        return retval == 1;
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
        Debug.Log("requestAd called Kidoz");
        KidozSDK.Kidoz.loadInterstitialAd(false);
    }

    private void SetListeners() {
        KidozSDK.Kidoz.initSuccess += onKidozInitSuccess;
        KidozSDK.Kidoz.interstitialOpen += interstitialOpen;
        KidozSDK.Kidoz.interstitialClose += interstitialClose;
        KidozSDK.Kidoz.interstitialReady += interstitialReady;
        KidozSDK.Kidoz.interstitialOnLoadFail += interstitialOnLoadFail;
        KidozSDK.Kidoz.interstitialOnNoOffers += interstitialOnNoOffers;
    }

    void interstitialOpen(string value)
    {
        // An open with no ready event since the last close or failure is not reported as shown.
        if (isAdLoaded)
        {
            ConsoliAds.Instance.onInterstitialAdShown(type);
        }
    }

    void interstitialClose(string value)
    {
        isAdLoaded = false;

        ConsoliAds.Instance.onAdClosed(type);
    }

    void interstitialReady(string value)
    {
        isAdLoaded = true;

        ConsoliAds.Instance.onAdRequested(type);
    }

    void interstitialOnLoadFail(string value)
    {
        isAdLoaded = false;

        ConsoliAds.Instance.onAdRequestFailed(type);
    }


    void interstitialOnNoOffers(string value)
    {
        ConsoliAds.Instance.onAdRequestFailed(type);
    }

    void onKidozInitSuccess(string value)
    { }

    #endregion
}
