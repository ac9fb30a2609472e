using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs one detector per InputType each frame and hands what they detect to every active
/// InteractionHotspot, which keeps its entries of that type.
/// </summary>
public class InputDetector : MonoBehaviour {

	List<AInputDetector> detectors = new List<AInputDetector> {
		new KeyDetector (InputType.ENTER, KeyCode.Return),
		new KeyDetector (InputType.SPACE, KeyCode.Space),
		new KeyDetector (InputType.ESC, KeyCode.Escape),
		new KeyDetector (InputType.F1, KeyCode.F1),
		new KeyDetector (InputType.PAUSE, KeyCode.Pause),
		new ScrollDetector ()
	};

	void Update(){
		foreach (var detector in detectors) {
			InputState state = detector.Detect ();
			if (state == InputState.INACTIVE)
				continue;
			foreach (var hotspot in FindObjectsOfType<InteractionHotspot> ()) {
				if (state == InputState.START)
					hotspot.SendInputStart (detector.result);
				else if (state == InputState.UPDATE)
					hotspot.SendInputUpdate (detector.result);
				else
					hotspot.SendInputEnd (detector.result);
			}
		}
	}
}
