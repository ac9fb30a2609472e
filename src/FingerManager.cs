using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Once metrics are required, reads the touches each frame, or the left mouse button as finger -1
/// when there are none, and tells its listeners of each press, move and release.
/// </summary>
public class FingerManager : MonoBehaviour {

	private static FingerManager instance;

	bool metricsRequired;
	List<IFingerChangeListener> listeners = new List<IFingerChangeListener>();
	Dictionary<int, FingerMetrics> fingers = new Dictionary<int, FingerMetrics>();

	private void Awake(){
		instance = this;
	}

	void OnDestroy(){
		instance = null;
	}

	public static FingerManager Get(){
		if(instance == null){
			instance = FindObjectOfType<FingerManager>();
		}

		if(instance == null){
			GameObject container = new GameObject();
			container.name = "FingerManager";
			instance = container.AddComponent<FingerManager>();
		}

		return instance;
	}

	public static void AddFingerChangeListener(IFingerChangeListener listener){
		Get ().listeners.AddUnique (listener);
	}

	public static void SetMetricsRequired(){
		Get ().metricsRequired = true;
	}

	void Update(){
		if (!metricsRequired)
			return;

		var positions = new Dictionary<int, Vector2> ();
		var lifted = new List<int> ();
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			positions [touch.fingerId] = touch.position;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				lifted.Add (touch.fingerId);
		}
		if (Input.touchCount == 0 && (Input.GetMouseButton (0) || Input.GetMouseButtonUp (0))) {
			positions [-1] = Input.mousePosition;
			if (!Input.GetMouseButton (0))
				lifted.Add (-1);
		}

		foreach (var pair in positions) {
			FingerMetrics finger;
			if (!fingers.TryGetValue (pair.Key, out finger)) {
				finger = new FingerMetrics (pair.Key, pair.Value);
				fingers.Add (pair.Key, finger);
				foreach (var listener in listeners) listener.OnFingerPressed (finger, pair.Value);
			} else if (finger.position != pair.Value) {
				finger.position = pair.Value;
				foreach (var listener in listeners) listener.OnFingerMoved (finger, pair.Value);
			}
		}

		// A finger lifts when its touch ends or vanishes, or when the mouse button is let go.
		foreach (var finger in new List<FingerMetrics> (fingers.Values)) {
			if (positions.ContainsKey (finger.fingerID) && !lifted.Contains (finger.fingerID))
				continue;
			fingers.Remove (finger.fingerID);
			foreach (var listener in listeners) listener.OnFingerReleased (finger, finger.position);
		}

		foreach (var listener in listeners) listener.OnFingersUpdated ();
	}
}
