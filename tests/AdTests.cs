/*
 * Drives the ad manager with one or two networks and checks the ad lines left in Out. Ads adds a
 * ConsoliAds, sets its networks and runs 0.1 s, five frames of 0.02 s, so that Start has
 * initialised each network and requested a scene-0 ad before a test calls Show; Show goes through
 * the networks in order and stops at the first that shows.
 */
using System;
using KidozSDK;
using UnityEngine;
using Xunit;

public class AdTests : Scene
{
    ConsoliAds Ads(AdNetwork network)
    {
        var ads = Add<ConsoliAds>("ConsoliAds");
        ads.adNetworks = new[] { network };
        Engine.Run(0.1f);
        return ads;
    }

    [Fact]
    public void KidozInterstitialLoadsShowsAndIsUsedUp()
    {
        var ads = Ads(new CAKidozInterstitial { appKey = "key", developerID = "developer", type = AdNetworkType.KidozInterstitial });
        Assert.True(Kidoz.isInitialised());
        Assert.Contains("ad: KidozInterstitial ad ready", Out);
        ads.Show(0);
        // Showing a Kidoz interstitial reports shown, then closed, in that order.
        Assert.Contains("ad: KidozInterstitial interstitial shown\nad: KidozInterstitial closed\n", Out);
        ClearOut();
        // The shown ad is used up, so a second Show finds none and prints nothing until
        // LoadInterstitial asks again.
        ads.Show(0);
        Assert.DoesNotContain("ad:", Out);
        ads.LoadInterstitial(0);
        ads.Show(0);
        Assert.Contains("interstitial shown", Out);
    }

    [Fact]
    public void KidozRewardedVideoShowsCompletesAndLoadsTheNext()
    {
        var ads = Ads(new CAKidozRewardedVideo { type = AdNetworkType.KidozRewardedVideo });
        Assert.Contains("ad: KidozRewardedVideo ad ready", Out);
        ClearOut();
        ads.Show(0);
        Assert.Equal("ad: KidozRewardedVideo rewarded video shown\nad: KidozRewardedVideo rewarded video completed\n"
            + "ad: KidozRewardedVideo ad ready\n", Out);
    }

    [Fact]
    public void KidozShownIsReportedOnlyAfterTheAdaptersReady()
    {
        Kidoz.init("key", "developer");
        Kidoz.loadInterstitialAd(false);
        // Kidoz already holds a ready interstitial, so the adapter's request at Start gets no
        // offers and is expected to be reported as a failed request.
        var ads = Ads(new CAKidozInterstitial());
        Assert.Contains("request failed", Out);
        ads.Show(0);
        Assert.DoesNotContain("interstitial shown", Out);
        Assert.Contains("closed", Out);
        ads.LoadInterstitial(0);
        // The first request loads an ad and the second gets no offers; after both, the next show
        // is expected to be reported.
        ads.LoadInterstitial(0);
        ClearOut();
        ads.Show(0);
        Assert.Contains("interstitial shown", Out);
    }

    [Fact]
    public void KidozWithNoAdLeftSaysSoAndTheNextNetworkShows()
    {
        var ads = Add<ConsoliAds>("ConsoliAds");
        ads.adNetworks = new AdNetwork[] { new CAKidozInterstitial { type = AdNetworkType.KidozInterstitial }, new CARevmobFullScreen() };
        Engine.Run(0.1f);
        // The first Show uses up the Kidoz ad; the second finds Kidoz empty and falls through to
        // the RevMob network.
        ads.Show(0);
        ads.Show(0);
        Assert.Contains("ad: KidozInterstitial interstitial shown", Out);
        Assert.EndsWith("ad: RevMob full screen shown\n", Out);
        Assert.False(new CAKidozRewardedVideo().showAd(0));
    }

    [Theory]
    [InlineData(typeof(CARevmobFullScreen), "full screen")]
    [InlineData(typeof(CARevmobPopup), "popup")]
    [InlineData(typeof(CARevmobVideo), "video")]
    [InlineData(typeof(CARevmobRewardedVideo), "rewarded video")]
    public void RevmobAdaptersShowAReadyAdOnce(Type adapter, string kind)
    {
        var ads = Ads((AdNetwork)Activator.CreateInstance(adapter));
        ads.Show(0);
        Assert.EndsWith("ad: RevMob " + kind + " shown\n", Out);
        ClearOut();
        ads.Show(0);
        Assert.Equal("", Out);
    }

    [Fact]
    public void RewardedVideoWrapperShowsPerSceneOnce()
    {
        var ads = Ads(new CARewardedVideo { appKey = "key" });
        Assert.True(CAWrapper.checkInitialized());
        // Start asked only for scene 0, so scene 3 shows nothing, and the second scene-0 Show
        // finds that ad already spent.
        ads.Show(3);
        Assert.Equal("", Out);
        ads.Show(0);
        ads.Show(0);
        Assert.Equal("ad: rewarded video shown for scene 0\n", Out);
        ((CARewardedVideo)ads.adNetworks[0]).sendStatsOnPause("device");
        Assert.EndsWith("ad: stats sent for device\n", Out);
    }

    [Fact]
    public void RewardedVideoSettingsIsFirstOnlyOnce()
    {
        var settings = new CARewardedVideoSettings();
        Assert.True(settings.IsFirst);
        Assert.False(settings.IsFirst);
    }
}
