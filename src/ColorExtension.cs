/*
 * Returns a copy of a Color with only its alpha replaced.
 */
using UnityEngine;

public static class ColorExtension {

	public static Color seta(this Color color, float a){
		color.a = a;
		return color;
	}
}
