using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// One timing preset; a tween copies its own fields into this when no preset index is given.
/// </summary>
[Serializable]
public class TransitionParams {
	public float duration; /* in seconds */
	public float delay; /* in seconds */
	public EaseType easing;
}
