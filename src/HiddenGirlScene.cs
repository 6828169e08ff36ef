using UnityEngine;

/// <summary>
/// Level 2, whose tasks are not in this code.
/// </summary>
public class HiddenGirlScene : BaseMenu {
	public static HiddenGirlScene Instance;
	public GameObject firstHand;

	void Awake () {
		Instance = this;
	}

	void Start () {
		MenuManager.Instance.PushMenu (GameManager.GameState.StartPopUp);
	}

	/// <summary>
	/// Shows the first hint hand.
	/// </summary>
	public void GameStart () {
		firstHand.SetActive (true);
	}
}
