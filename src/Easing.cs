/*
 * Eases a float, Vector2 or Vector3 from a start value toward an end value, given elapsed time t
 * within duration d. Each change method works out the total change per component and passes it,
 * with the start as base b, to one of three quadratic or linear curves.
 */
using UnityEngine;

// Quad Easing
public static class Easing
{
	public static float changeValue(float from, float to, float t, float d, EaseType type){
		// c is the whole change. For example, from 2 to 10 gives c = 8, so at t = d every curve
		// returns exactly 10.
		float c = to - from;

		switch (type) {
		case EaseType.Linear:
			return Linear(t, from, c, d);
		case EaseType.EaseInQuad:
			return EaseInQuad(t, from, c, d);
		case EaseType.EaseOutQuad:
			return EaseOutQuad(t, from, c, d);
		default:
			break;
		}

		return 0;
	}

	/// <summary>
	/// Each axis is eased on its own, using the same curve and time.
	/// </summary>
	public static Vector2 changeVector2(Vector2 from, Vector2 to, float t, float d, EaseType type){
		float cx = to.x - from.x,
			  cy = to.y - from.y;

		float resultX, resultY;

		switch (type) {
		case EaseType.Linear:
			resultX = Linear(t, from.x, cx, d);
			resultY = Linear(t, from.y, cy, d);
			break;
		case EaseType.EaseInQuad:
			resultX = EaseInQuad(t, from.x, cx, d);
			resultY = EaseInQuad(t, from.y, cy, d);
			break;
		case EaseType.EaseOutQuad:
			resultX = EaseOutQuad(t, from.x, cx, d);
			resultY = EaseOutQuad(t, from.y, cy, d);
			break;
		default:
			resultX = 0;
			resultY = 0;
			break;
		}

		return new Vector2(resultX, resultY);
	}

	public static Vector3 changeVector3(Vector3 from, Vector3 to, float t, float d, EaseType type){
		float cx = to.x - from.x,
			  cy = to.y - from.y,
			  cz = to.z - from.z;

		float resultX, resultY, resultZ;

		switch (type) {
		case EaseType.Linear:
			resultX = Linear(t, from.x, cx, d);
			resultY = Linear(t, from.y, cy, d);
			resultZ = Linear(t, from.z, cz, d);
			break;
		case EaseType.EaseInQuad:
			resultX = EaseInQuad(t, from.x, cx, d);
			resultY = EaseInQuad(t, from.y, cy, d);
			resultZ = EaseInQuad(t, from.z, cz, d);
			break;
		case EaseType.EaseOutQuad:
			resultX = EaseOutQuad(t, from.x, cx, d);
			resultY = EaseOutQuad(t, from.y, cy, d);
			resultZ = EaseOutQuad(t, from.z, cz, d);
			break;
		default:
			resultX = 0;
			resultY = 0;
			resultZ = 0;
			break;
		}

		return new Vector3(resultX, resultY, resultZ);
	}

	public static float Linear(float t,float b , float c, float d){
		return c*t/d + b;
	}

	public static float EaseInQuad(float t, float b, float c, float d) {
		// t /= d scales time to the range 0 to 1 before squaring. With t = 0.5, d = 1, c = 10 and
		// b = 0 the result is 2.5, a slow start.
		return c*(t /= d)*t + b;
	}

	public static float EaseOutQuad(float t, float b , float c, float d) {
		// The negated (t/d)*(t/d - 2) gives a fast start instead: the same inputs yield 7.5.
		return -c *(t/=d)*(t-2) + b;
	}
};
