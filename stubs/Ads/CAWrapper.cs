// Stand-in for the mediation kit's native wrapper (an ad service, not rebuilt): rewarded videos made
// ready per scene slot, each used up by its show, which prints the ad's line.
using System;
using System.Collections.Generic;

public static class CAWrapper
{
    static bool initialized;
    static readonly HashSet<int> ready = new HashSet<int>();

    public static bool checkInitialized() => initialized;
    public static void init(string appKey, string gameObjectName, string deviceID) => initialized = true;
    public static void requestRewardedVideo(int sceneID) => ready.Add(sceneID);
    public static bool isRewardedVideoAvailable(int sceneID) => ready.Contains(sceneID);

    public static bool showRewardedVideo(int sceneID)
    {
        if (!ready.Remove(sceneID)) return false;
        Console.WriteLine("ad: rewarded video shown for scene " + sceneID);
        return true;
    }

    public static void sendStatsOnPause(string deviceID) => Console.WriteLine("ad: stats sent for " + deviceID);

    internal static void Reset()
    {
        initialized = false;
        ready.Clear();
    }
}
