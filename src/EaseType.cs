/// <summary>
/// The curves that Easing knows; Linear first, so it is the default.
/// </summary>
public enum EaseType {
	Linear,
	EaseInQuad,
	EaseOutQuad
}
