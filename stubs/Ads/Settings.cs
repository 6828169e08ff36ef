// Stand-ins for the ad kit's inspector types and the Google Mobile Ads enum (ad services, not rebuilt):
// the types alone, with the members that the game's settings classes name.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { }
}

public enum NativeAds { ADMOBNATIVEAD }

public enum AdNetworkTypeRewardedVideo { EMPTY }

public enum SceneTypes { }

[Serializable]
public class CAInterstitialAndVideoSettings { }

[Serializable]
public class CABannerSettings { }
