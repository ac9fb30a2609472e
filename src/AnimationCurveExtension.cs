using UnityEngine;

public static class AnimationCurveExtension {

	/// <summary>
	/// An ease-in-out from (0,0) to (1,1).
	/// </summary>
	public static void setEaseInOut(this AnimationCurve curve){
		curve.keys = new Keyframe[] { new Keyframe (0, 0, 0, 0), new Keyframe (1, 1, 0, 0) };
	}
}
