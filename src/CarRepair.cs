using UnityEngine;

/// <summary>
/// Level 1: the car repair. The tools' drag handlers (CarRepairController) keep their counters and hint
/// hands here.
/// </summary>
public class CarRepair : BaseMenu {
	public static CarRepair Instance;
	public GameObject brushHand, tyreHand, bulbHand, wireHand, screwHand, sprayAnimation;
	public GameObject tyreRepairPopUp, blubPopUp, wirePopUp, screwDriver, pussTyre;
	public GameObject yellowLeft, yellowRight, redLeft, redRight, greenLeft, greenRight;
	public GameObject dirtOnCar, dragableScrew;
	public GameObject[] scratchHand, nutOnGround;
	public int scratchCounter, nutOnGroundNumber, wireCounter;
	public bool isPussTyreClickable;

	void Awake () {
		Instance = this;
	}

	void Start () {
		MenuManager.Instance.PushMenu (GameManager.GameState.StartPopUp);
	}

	/// <summary>
	/// The brush is the first tool; finishing it unlocks the screw.
	/// </summary>
	public void GameStart () {
		brushHand.SetActive (true);
	}

	public void WireComplete () {
		wirePopUp.SetActive (false);
	}

	/// <summary>
	/// The last scratch ends the level: level 2 opens and the map comes back.
	/// </summary>
	public void ScratchComplete () {
		GameManager.Instance.comeFromFirstLevel = true;
		GameManager.Instance.gameStats.IsLevel2locked = "False";
		MenuManager.Instance.PushMenu (GameManager.GameState.StoryLineScreen);
	}
}
