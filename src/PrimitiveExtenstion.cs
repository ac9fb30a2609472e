using UnityEngine;

public static class PrimitiveExtenstion {

	public static int floorInt(this float value){
		return (int)Mathf.Floor (value);
	}

	/// <summary>
	/// Unclamped: t outside 0–1 overshoots.
	/// </summary>
	public static float lerp(this float from, float to, float t){
		return from + (to - from) * t;
	}
}
