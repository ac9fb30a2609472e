/*
 * Rotates the object about a fixed axis on top of its starting local rotation, by an angle read
 * from a curve. The angle is set whenever the timer calls OnTimerUpdate, and the component is
 * subscribed only while it is enabled.
 */
using UnityEngine;

public class RotationOscillator : MonoBehaviour, ITimerListener {
	[Header("Settings")]
	public Timer timer;
	public float offset = 0;
	public Vector3 axis;
	public AnimationCurve curve;
	public bool randomOffset;
	public float factor = 1;
	public float speed = 1;
	public bool useStartRotation = true;

	[Header("State")]
	[ReadOnly]
	public Quaternion startRotation = Quaternion.identity;

	void Awake() {
		if (useStartRotation)
			startRotation = transform.localRotation;
		if (randomOffset)
			offset -= Randomg.Range(1000f);
    }

	void OnEnable() {
		timer.AddListener(this);
	}

	void OnDisable() {
		timer.RemoveListener(this);
	}

	public void OnTimerUpdate(float time) {
		// The angle is factor times the curve value at time*speed+offset, so factor 2 with a curve
		// value of 15 gives a 30-degree turn.
		transform.localRotation = startRotation * Quaternion.AngleAxis(factor * curve.Evaluate(time * speed + offset), axis);
	}
}
