using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 7: the prom decoration. Its items (PromNightDecorationController) keep their hint hands, side
/// bars and decorations here.
/// </summary>
public class PromNightDecoration : BaseMenu {
	public static PromNightDecoration Instance;
	public GameObject tableHand, discoHand, foodHand, lightHand, sideBarMainItemBar;
	public GameObject[] sideBars;
	public Image tableCover, discoBall, food1, lights;

	void Awake () {
		Instance = this;
	}

	void Start () {
		MenuManager.Instance.PushMenu (GameManager.GameState.StartPopUp);
	}
}
