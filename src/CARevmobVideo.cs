/*
 * Forwards non-rewarded video calls to the CARevmobAdManager singleton. initialize passes appIds
 * and the game object name, every call ignores sceneID, and uniqueDeviceID is unused.
 */
using UnityEngine;

class CARevmobVideo : AdNetwork {
	#region implemented abstract members of ConsoliAds

	public CARevmobVideo()
	{
		
	}

	public override void initialize (string gameObjectName,string uniqueDeviceID)
	{
		CARevmobAdManager.Instance.initialize (appIds,gameObjectName);
		

	}

	public override bool showAd (int sceneID)
	{
		return CARevmobAdManager.Instance.showVideo ();
	}


	public override void requestAd (int sceneID)
	{
		CARevmobAdManager.Instance.createVideo ();
	}

	public override bool IsAdAvailable (int sceneID)
	{
		return CARevmobAdManager.Instance.IsVideoAvailable ();
	}
	#endregion
}
