/*
 * Serializable per-scene rewarded video options: networks, a failover network (default EMPTY),
 * skipFirst and a counter.
 */
using UnityEngine;

[System.Serializable]
public class CARewardedVideoSettings  {
    public bool skipFirst ;
    public AdNetworkTypeRewardedVideo[] networkList; 
    public AdNetworkTypeRewardedVideo failOver = AdNetworkTypeRewardedVideo.EMPTY;
    private bool isFirst = true;
    private int count;

    public int Count
    {
        get { return count; }
        set { count = value; }
    }

    /// <summary>
    /// Reading IsFirst consumes it: the first read returns true and every later read returns false.
    /// </summary>
    public bool IsFirst { 
		get
		{
			bool retval= isFirst;
			isFirst=false;
			return retval;
		}
	}
}
