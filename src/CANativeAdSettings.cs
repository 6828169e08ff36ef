/*
 * Serializable per-scene native ad options: enabled flag, ad type, position and size.
 */
using UnityEngine;
using GoogleMobileAds.Api;

[System.Serializable]
public class CANativeAdSettings  {
    public bool enabled;
    public NativeAds adType = NativeAds.ADMOBNATIVEAD;
    public AdPosition position;
	public int width;
	public int height;
}
