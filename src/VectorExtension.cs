/*
 * Shortcuts on Unity vectors; setz and sety change a copy passed by value and return it, so the
 * caller must assign the result.
 */
using UnityEngine;

public static class VectorExtension {

	/// <summary>
	/// Componentwise product: (1, 2, 3).times((2, 0, 1)) gives (2, 0, 3).
	/// </summary>
	public static Vector3 times(this Vector3 a, Vector3 b){
		return Vector3.Scale (a, b);
	}

	/// <summary>
	/// Unclamped: t outside 0–1 overshoots.
	/// </summary>
	public static Vector3 lerp(this Vector3 from, Vector3 to, float t){
		return Vector3.LerpUnclamped (from, to, t);
	}

	public static Vector3 setz(this Vector3 vector, float z){
		vector.z = z;
		return vector;
	}

	public static Vector2 sety(this Vector2 vector, float y){
		vector.y = y;
		return vector;
	}
}
