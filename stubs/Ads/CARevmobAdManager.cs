// Stand-in for the RevMob ad manager (an ad service, not rebuilt): each kind of ad is made ready by its
// create call and used up by its show, which prints the ad's line.
using System;

public class CARevmobAdManager
{
    static CARevmobAdManager instance;
    public static CARevmobAdManager Instance => instance ??= new CARevmobAdManager();

    string[] appIds;
    bool fullScreen, popup, video, rewardedVideo;

    public void initialize(string[] ids, string gameObjectName) => appIds = ids;

    public void createFullScreen() => fullScreen = true;
    public void createPopup() => popup = true;
    public void createVideo() => video = true;
    public void createRewardedVideo() => rewardedVideo = true;

    public bool IsFullScreenAvailable() => fullScreen;
    public bool IsVideoAvailable() => video;
    public bool IsRewardedVideoAvailable() => rewardedVideo;

    public bool showFullScreen() => Show(ref fullScreen, "full screen");
    public bool showPopup() => Show(ref popup, "popup");
    public bool showVideo() => Show(ref video, "video");
    public bool showRewardedVideo() => Show(ref rewardedVideo, "rewarded video");

    static bool Show(ref bool ready, string kind)
    {
        if (!ready) return false;
        ready = false;
        Console.WriteLine("ad: RevMob " + kind + " shown");
        return true;
    }

    internal static void Reset() => instance = null;
}
