using UnityEngine;

/// <summary>
/// The café's cake mixing bowl, with what the ingredients (CakeMakingController) show in it.
/// </summary>
public class Mixer : MonoBehaviour {
	public static Mixer Instance;
	public Transform tempParent, finalParent;
	public GameObject[] buttons;
	public int buttonNumber;
	public GameObject milkBottle, milkInBowl, cakeMixer, nextButton, mixerTool;
	public GameObject butterInBowl, choclateInBowl, eggInBowl, powderInBowl, sugarInbowl;

	void Awake () {
		Instance = this;
	}
}
