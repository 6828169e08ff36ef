using UnityEngine;

/// <summary>
/// The café's oven, which the cake tray (CakeMakingController) goes into.
/// </summary>
public class Oven : MonoBehaviour {
	public static Oven Instance;
	public GameObject[] cakeInsideOven;
	public bool isOvenOpenDoorClick;
	public GameObject handIndicatorCloseDoor;

	void Awake () {
		Instance = this;
	}
}
