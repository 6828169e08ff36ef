/*
 * Forwards rewarded video calls to the CARevmobAdManager singleton. initialize passes appIds and
 * the game object name, requestAd creates the ad, and the availability and show calls ignore
 * sceneID.
 */
using UnityEngine;

class CARevmobRewardedVideo : AdNetwork {
	#region implemented abstract members of ConsoliAds

	public CARevmobRewardedVideo()
	{
		
	}

	public override void initialize (string gameObjectName,string uniqueDeviceID)
	{
		CARevmobAdManager.Instance.initialize (appIds,gameObjectName);
		

	}

	public override bool showAd (int sceneID)
	{
		return CARevmobAdManager.Instance.showRewardedVideo ();
	}


	public override void requestAd (int sceneID)
	{
		CARevmobAdManager.Instance.createRewardedVideo ();
	}

	public override bool IsAdAvailable (int sceneID)
	{
		return CARevmobAdManager.Instance.IsRewardedVideoAvailable ();
	}
	#endregion
}
