using UnityEngine;

/// <summary>
/// Base of every menu that MenuManager pushes; state is the game state that the menu stands for.
/// </summary>
public class BaseMenu : MonoBehaviour {
	public GameManager.GameState state;
}
