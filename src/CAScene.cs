/*
 * Serializable scene entry that bundles a scene type with its interstitial, rewarded, native and
 * banner settings.
 */
using System;
using UnityEngine;


[System.Serializable]
public class CAScene
{
	public SceneTypes sceneType;
    public CAInterstitialAndVideoSettings interstitialAndVideo;
    public CARewardedVideoSettings rewardedVideo;
	public CANativeAdSettings native;

	public CABannerSettings banner;

}
