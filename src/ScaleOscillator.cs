/*
 * Sets local scale to the starting scale multiplied by a curve value. A timer assigned at Awake
 * drives it, and with no timer Update drives it from Time.time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScaleOscillator : MonoBehaviour, ITimerListener {
	[Header("Settings")]
	public Timer timer;
	public float offset = 0;
	public AnimationCurve curve;
	public float speed = 1;
	public bool useStartScale = true;

	[Header("State")]
	[ReadOnly]
	public Vector3 startScale = Vector3.one;

	void Awake() {
		// Subscription happens only here and is never undone, so a timer assigned after Awake is
		// never subscribed.
		if (timer != null)
			timer.AddListener(this);
		if (useStartScale)
			startScale = transform.localScale;
	}

	void Update() {
		if (timer == null)
			OnTimerUpdate(Time.time);
    }

	public void OnTimerUpdate(float time) {
		// The curve value is a single scalar, so every axis is scaled by the same factor.
		transform.localScale = startScale.times(Vector3.one) * curve.Evaluate(time * speed + offset);
    }
}
