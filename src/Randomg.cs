/*
 * Thin wrappers on UnityEngine.Random; Range(max) starts at 0, and Boolean is true for a draw
 * under 0.5.
 */
using UnityEngine;

public static class Randomg {

	public static float Range(float max){
		return Random.Range (0f, max);
	}

	public static float Range(float min, float max){
		return Random.Range (min, max);
	}

	public static float Range01(){
		return Random.value;
	}

	public static bool Boolean(){
		return Random.value < .5f;
	}
}
