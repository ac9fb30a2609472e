/*
 * Lists the gesture kinds, and maps each to the fingers it needs and to a new detector configured
 * with the shared settings.
 */
using UnityEngine;

public enum GestureType {
	NONE,
	TOUCH,
	TAP,
	DRAG,
	HOLD,
	SWIPE,
	SHAKE,
	PINCH
}


public static class GestureTypeExtension {

	public static int GetRequiredFingerCount(this GestureType type){
		if (type == GestureType.PINCH) {
			return 2;
		}

		// NONE also counts as one finger.
		return 1;
	}

	public static ITouchDetector CreateDetector(this GestureType type, GestureSettings settings){
		ITouchDetector detector = null;
		switch(type){
		case GestureType.TOUCH:
			detector = new TouchDetector ();
			break;
		case GestureType.TAP:
			detector = new TapDetector ();
			break;
		case GestureType.DRAG:
			detector = new DragDetector ();
			break;
		case GestureType.HOLD:
			detector = new HoldDetector ();
			break;
		case GestureType.SWIPE:
			detector = new SwipeDetector ();
			break;
		case GestureType.SHAKE:
			detector = new ShakeDetector ();
			break;
		case GestureType.PINCH:
			detector = new PinchDetector ();
			break;
		}
		// NONE yields null without touching settings, and CreateDetectorSets skips such gestures.
		if (detector != null)
			detector.SetSettings (settings);
		return detector;
	}
}
