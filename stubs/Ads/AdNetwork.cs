// Stand-in for the ad-mediation kit's network base (an ad service, not rebuilt): the fields and calls
// that the game's adapters use.
using System;

public enum AdNetworkType
{
    KidozInterstitial, KidozRewardedVideo, RevmobFullScreen, RevmobPopup, RevmobVideo, RevmobRewardedVideo, RewardedVideo
}

[Serializable]
public abstract class AdNetwork
{
    public string appKey, developerID;
    public string[] appIds;
    public AdNetworkType type;

    public abstract void initialize(string gameObjectName, string uniqueDeviceID);
    public abstract bool showAd(int sceneID);
    public abstract void requestAd(int sceneID);

    /// <summary>By default an ad may be asked for.</summary>
    public virtual bool IsAdAvailable(int sceneID) => true;

    public virtual void LoadAdForScene(int sceneID) { }
}
