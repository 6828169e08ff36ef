using UnityEngine;

/// <summary>
/// Level 3, whose tasks are not in this code.
/// </summary>
public class LabCleaning : BaseMenu {
	public static LabCleaning Instance;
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
	public void StartGame () {
		firstHand.SetActive (true);
	}
}
