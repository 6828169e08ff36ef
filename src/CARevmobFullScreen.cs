/*
 * Forwards fullscreen ad calls to the shared CARevmobAdManager singleton, passing appIds and the
 * game object name on initialize. Every call ignores sceneID, and uniqueDeviceID is unused.
 */
using UnityEngine;

class CARevmobFullScreen : AdNetwork {
	#region implemented abstract members of ConsoliAds

	public CARevmobFullScreen()
	{
		
	}

	public override void  initialize (string gameObjectName,string uniqueDeviceID)
	{
		CARevmobAdManager.Instance.initialize (appIds,gameObjectName);
		

	}

	public override bool showAd (int sceneID)
	{
		return CARevmobAdManager.Instance.showFullScreen ();
	}


	public override void requestAd (int sceneID)
	{
		CARevmobAdManager.Instance.createFullScreen ();
	}

	public override bool IsAdAvailable (int sceneID)
	{
		return CARevmobAdManager.Instance.IsFullScreenAvailable ();
	}
	#endregion
}
