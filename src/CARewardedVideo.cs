/*
 * Adapts the CAWrapper rewarded video to AdNetwork, passing sceneID straight through to the
 * request, availability and show calls.
 */
using System;
using UnityEngine;

public class CARewardedVideo : AdNetwork
{    
    #region implemented abstract members of ConsoliAds

    public CARewardedVideo()
	{
		
	}
	public override void initialize (string gameObjectName,string uniqueDeviceID)
	{
        // CAWrapper.init receives appKey, gameObjectName and the device ID only while CAWrapper
        // reports that it is not yet initialized.
        if (!CAWrapper.checkInitialized()) {
            CAWrapper.init (appKey, gameObjectName, uniqueDeviceID);
        }
	}

	public override bool showAd (int sceneID)
	{
		return CAWrapper.showRewardedVideo (sceneID);
	}

	public override bool IsAdAvailable (int sceneID)
	{
		return CAWrapper.isRewardedVideoAvailable (sceneID);
	}
	public override void requestAd (int sceneID)
	{
		CAWrapper.requestRewardedVideo (sceneID);
	}

	public void sendStatsOnPause(String deviceID)
	{
		CAWrapper.sendStatsOnPause (deviceID);
	}
	#endregion
}
