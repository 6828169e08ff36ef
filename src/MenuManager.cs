using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Opens each menu as a fresh copy of its state's prefab under the canvas, and keeps the open menus on a
/// stack, the newest on top.
/// </summary>
public class MenuManager : MonoBehaviour {
	const string MenuStack = "Menus";

	public static MenuManager Instance;
	public BaseMenu[] menuPrefabs;
	NavigationManager navigation = new NavigationManager ();

	Stack Menus {
		get { return navigation.navigationStacks [MenuStack]; }
	}

	void Awake () {
		Instance = this;
		navigation.navigationStacks [MenuStack] = new Stack ();
	}

	/// <summary>
	/// The state of the menu on top becomes GameManager's previousState before the new menu opens.
	/// </summary>
	public void PushMenu (GameManager.GameState state) {
		if (Menus.Count > 0) {
			GameManager.Instance.previousState = ((BaseMenu)Menus.Peek ()).state;
		}
		BaseMenu prefab = Array.Find (menuPrefabs, menu => menu.state == state);
		GameObject menuObject = Instantiate (prefab.gameObject, GameObject.FindGameObjectWithTag ("Canvas").transform);
		Menus.Push (menuObject.GetComponent<BaseMenu> ());
	}

	public void PopMenu () {
		Destroy (((BaseMenu)Menus.Pop ()).gameObject);
	}

	public void PopMenuToState (GameManager.GameState state) {
		while (Menus.Count > 0 && ((BaseMenu)Menus.Peek ()).state != state) {
			PopMenu ();
		}
	}
}
