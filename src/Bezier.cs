/*
 * Evaluates cubic Bézier curves for floats, Vector2 and Vector3. CacheCubic computes the four
 * weights for one t, so the cache overloads can reuse them across many sets of control points
 * without recomputing the powers.
 */
using UnityEngine;

public class Bezier
{
	#region private fields
	/// <summary>
	/// Indices into the weight array from CacheCubic; any cache passed in needs at least four
	/// entries.
	/// </summary>
	const int A = 0;
	const int B = 1;
	const int C = 2;
	const int D = 3;
	#endregion

	#region public methods

	/// <summary>
	/// The weights are (1-t)^3, 3t(1-t)^2, 3t^2(1-t) and t^3, and they sum to 1. t is not clamped,
	/// so values outside 0..1 extrapolate. At t=0.5 the weights are 0.125, 0.375, 0.375 and 0.125.
	/// </summary>
	public static float Cubic(float t, float v1, float v2, float v3, float v4) {
		float tmp = (1-t);
		float a = Mathf.Pow(tmp, 3);
		float b = 3 * t * Mathf.Pow(tmp, 2);
		float c = 3 * Mathf.Pow(t, 2) * tmp;
		float d = Mathf.Pow(t, 3);
		return v1 * a + v2 * b + v3 * c + v4 * d;
	}

	public static Vector2 Cubic(float t, Vector2 v1, Vector2 v2, Vector2 v3, Vector2 v4) {
		float tmp = (1-t);
		float a = Mathf.Pow(tmp, 3);
		float b = 3 * t * Mathf.Pow(tmp, 2);
		float c = 3 * Mathf.Pow(t, 2) * tmp;
		float d = Mathf.Pow(t, 3);
		return v1 * a + v2 * b + v3 * c + v4 * d;
	}

	public static Vector3 Cubic(float t, Vector3 v1, Vector3 v2, Vector3 v3, Vector3 v4) {
		float tmp = (1-t);
		float a = Mathf.Pow(tmp, 3);
		float b = 3 * t * Mathf.Pow(tmp, 2);
		float c = 3 * Mathf.Pow(t, 2) * tmp;
		float d = Mathf.Pow(t, 3);
		return v1 * a + v2 * b + v3 * c + v4 * d;
	}

	public static float Cubic(float[] cache, float v1, float v2, float v3, float v4) {
		return cache[A] * v1 + cache[B] * v2 + cache[C] * v3 + cache[D] * v4;
	}

	public static Vector2 Cubic(float[] cache, Vector2 v1, Vector2 v2, Vector2 v3, Vector2 v4) {
		return cache[A] * v1 + cache[B] * v2 + cache[C] * v3 + cache[D] * v4;
	}

	public static Vector3 Cubic(float[] cache, Vector3 v1, Vector3 v2, Vector3 v3, Vector3 v4) {
		return cache[A] * v1 + cache[B] * v2 + cache[C] * v3 + cache[D] * v4;
	}

	public static float[] CacheCubic(float t) {
		float tmp = (1-t);
		float[] cache = new float[4];

		cache[A] = Mathf.Pow(tmp, 3);
		cache[B] = 3 * t * Mathf.Pow(tmp, 2);
		cache[C] = 3 * Mathf.Pow(t, 2) * tmp;
		cache[D] = Mathf.Pow(t, 3);
		
		return cache;
	}
	#endregion

}
