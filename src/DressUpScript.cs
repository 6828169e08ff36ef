using UnityEngine;

/// <summary>
/// Level 6: the boy's dress-up, whose items are not in this code.
/// </summary>
public class DressUpScript : BaseMenu {
	public static DressUpScript Instance;
	public GameObject sideMenuMain;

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
