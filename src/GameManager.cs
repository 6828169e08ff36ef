using UnityEngine;

/// <summary>
/// Holds the game's state and the player's flags, and opens the game on the main menu.
/// </summary>
public class GameManager : MonoBehaviour {
	public enum GameState {
		MainMenu,
		StoryLineScreen,
		Store,
		StartPopUp,
		CarRepair,
		HiddenGirl,
		LabCleaning,
		Cafe,
		GirlDressUp,
		BoyDressUp,
		PromDecoration
	}

	public static GameManager Instance;
	public GameStats gameStats;
	/// <summary>
	/// The first map visit shows no ad; MapScreen clears this flag then.
	/// </summary>
	public bool isFirstPlay = true;
	public bool comeFromFirstLevel;
	public bool cameFromLastScene;
	public bool storeBtnClicked;
	/// <summary>
	/// The state of the menu that was on top when the last menu was pushed.
	/// </summary>
	public GameState previousState;
	public GameObject taskCompleteParticle;

	void Awake () {
		Instance = this;
	}

	void Start () {
		MenuManager.Instance.PushMenu (GameState.MainMenu);
	}

	/// <summary>
	/// Turning the effect off and on again plays it from the start.
	/// </summary>
	public void TaskCompleteParticle () {
		taskCompleteParticle.SetActive (false);
		taskCompleteParticle.SetActive (true);
	}
}
