// Stand-in for the ad-mediation kit's manager (an ad service, not rebuilt): it runs the networks set on
// it, and prints one line for each event that they report, which is what is seen of an ad here.
using System;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;
    public AdNetwork[] adNetworks;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>Initializes each network and asks it for a first ad.</summary>
    void Start()
    {
        foreach (AdNetwork network in adNetworks)
            network.initialize(name, Environment.MachineName);
        LoadInterstitial(0);
    }

    public void LoadInterstitial(int sceneID)
    {
        foreach (AdNetwork network in adNetworks)
            network.requestAd(sceneID);
    }

    /// <summary>Shows through the first network that has an ad for the scene and shows it.</summary>
    public void Show(int sceneID)
    {
        foreach (AdNetwork network in adNetworks)
            if (network.IsAdAvailable(sceneID) && network.showAd(sceneID))
                return;
    }

    public void onInterstitialAdShown(AdNetworkType type) => Report(type, "interstitial shown");
    public void onAdClosed(AdNetworkType type) => Report(type, "closed");
    public void onAdRequested(AdNetworkType type) => Report(type, "ad ready");
    public void onAdRequestFailed(AdNetworkType type) => Report(type, "request failed");
    public void onRewardedVideoAdShown(AdNetworkType type) => Report(type, "rewarded video shown");
    public void onRewardedVideoAdCompleted(AdNetworkType type) => Report(type, "rewarded video completed");

    static void Report(AdNetworkType type, string what) => Console.WriteLine("ad: " + type + " " + what);
}
