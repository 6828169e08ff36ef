using UnityEngine;

/// <summary>
/// Empty base; TransitionAlpha derives from it.
/// </summary>
public class BaseTween : MonoBehaviour {
		
}
