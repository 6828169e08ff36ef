using UnityEngine;

/// <summary>
/// Empty base of the five tweens (TransitionAlpha, TransitionColor, TransitionMove, TransitionRotate,
/// TransitionScale).
/// </summary>
public class BaseTween : MonoBehaviour {
		
}
