/*
 * Routes popup ads through the CARevmobAdManager singleton and ignores sceneID. IsAdAvailable is
 * not overridden here, so availability comes from the base class.
 */
using UnityEngine;

class CARevmobPopup : AdNetwork {
	#region implemented abstract members of ConsoliAds

	public CARevmobPopup()
	{
		
	}
	public override void initialize (string gameObjectName,string uniqueDeviceID)
	{
		Debug.Log("ADNETWORK: INITIALIZE REVMOBVIDEO");
		CARevmobAdManager.Instance.initialize (appIds,gameObjectName);
		

	}

	public override bool showAd (int sceneID)
	{
		return CARevmobAdManager.Instance.showPopup ();
	}


	public override void requestAd (int sceneID)
	{
		CARevmobAdManager.Instance.createPopup ();
	}

	#endregion
}
