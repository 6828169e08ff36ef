using UnityEngine;

/// <summary>
/// Level 5: the girl's dress-up. Its items (DressUpController) keep their hint hands, side bars and flags
/// here.
/// </summary>
public class DressUp : BaseMenu {
	public static DressUp Instance;
	public GameObject dressHand, hairHand, lipstickHand, shoeHand, eyeLinerHand, eyeLensHand, jewleryHand;
	public GameObject sideMenuMain, girlMainCharacter;
	public GameObject[] sideBars;
	public bool isDressHandActive, isHairHandActive, isBandHandActive, isShoeHandActive;

	void Awake () {
		Instance = this;
	}

	void Start () {
		MenuManager.Instance.PushMenu (GameManager.GameState.StartPopUp);
	}

	/// <summary>
	/// Slides the item menu in.
	/// </summary>
	public void GameStart () {
		sideMenuMain.GetComponent<TransitionMove> ().playForward ();
	}
}
