using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 4: the café. Its items (CafeteriaItems) and the cupcake builder keep their panels, hint hands and
/// salad flags here.
/// </summary>
public class CafeteriaScene : BaseMenu {
	public static CafeteriaScene Instance;
	public GameObject spongeHand, cardHand, cakeHand, saladHand, pizzaHand;
	public GameObject menuCardDecorationPanel, saladMakerPanel, pancakeMixingPanel, pancakePouringPanel;
	public GameObject lettuce_Bowl, tomato_Bowl, onion_Bowl, cucumber_Bowl, olive_Bowl;
	public GameObject pizzaBar, mainGrid, pizzaInPlate, cakeONPlate, tray, saladDragable;
	public Transform cupCakeParent;
	public Image[] mainGridItems;
	public int dirtCounter;
	public bool isLettuce, isTomato, isOnion, isCucumber, isOlive;

	void Awake () {
		Instance = this;
	}

	void Start () {
		MenuManager.Instance.PushMenu (GameManager.GameState.StartPopUp);
	}

	/// <summary>
	/// Once all five ingredients are in, the salad panel closes and the pizza is the item left.
	/// </summary>
	public void SaladComplete () {
		if (isLettuce && isTomato && isOnion && isCucumber && isOlive) {
			saladMakerPanel.SetActive (false);
			pizzaHand.SetActive (true);
		}
	}
}
