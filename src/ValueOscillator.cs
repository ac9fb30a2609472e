/*
 * Produces a random back-and-forth signal. It alternates between rising and falling random targets
 * within -1 to 1, moves between them at a constant slope through an eased curve, and scales the
 * result by amplitude. Initialize must run before Update, and CheckEase supplies a curve when none
 * is set.
 */
using System;
using UnityEngine;

[Serializable]
public class ValueOscillator {
	public bool enabled = true;
	[Unit("change/s")]
	public float slope = 1;
	public float amplitude = 1;
	[Range(-1, 1)]
	public float overlap = 0;
	[Range(0, 1)]
	public float minDistance = 0.75f;
	public AnimationCurve ease;

	float previousTarget, previousTime;
	float diffTarget, diffTime;
	float nextTarget, nextTime;
	float currentTime;
	bool up;

	float guaranteedOvershootTime;

    public void CheckEase() {
		if (ease == null || ease.keys.Length == 0) {
			ease = new AnimationCurve();
			ease.setEaseInOut();
		}
    }

	/// <summary>
	/// Each new target is at least minDistance past the previous one, and overlap bounds how far it
	/// may cross zero. For example, previous -0.8, minDistance 0.75 and overlap 0 give an upward
	/// target between 0 and 1.
	/// </summary>
	float GenerateTarget(bool up, float previous) {
		float maximum = 1;
		float minimum = -1;
		if (up)
			minimum = Mathf.Max(previous + minDistance, -overlap);
		else
			maximum = Mathf.Min(previous - minDistance, overlap);
		return Randomg.Range(minimum, maximum);
    }

	public void Initialize() {
		if (Randomg.Boolean()) {
			previousTarget = GenerateTarget(true, -1);
			nextTarget = GenerateTarget(false, previousTarget);
			up = false;
		}
		else {
			previousTarget = GenerateTarget(false, 1);
			nextTarget = GenerateTarget(true, previousTarget);
			up = true;
		}

		// Starting currentTime at a random point keeps separate instances out of phase.
		currentTime = Randomg.Range(0f, 1f);
		previousTime = 0;
		diffTarget = nextTarget - previousTarget;
		// A segment lasts its distance divided by slope, so moving from 0.6 to -0.4 at slope 2
		// takes 0.5 s.
		nextTime = previousTime + Mathf.Abs(diffTarget / slope);
		diffTime = nextTime - previousTime;

        guaranteedOvershootTime = 1f / slope;
    }

	public float Update(float deltaTime) {
		if (!enabled)
            return 0;

		currentTime += deltaTime;

		// The loop can advance several segments in a single frame. An overshoot longer than
		// 1/slope restarts the signal instead of stepping through each missed segment.
		while (currentTime > nextTime) {
			var overshoot = currentTime - nextTime;
			if (overshoot > guaranteedOvershootTime)
				Initialize();
			else {
				up = !up;
				previousTarget = nextTarget;
				nextTarget = GenerateTarget(up, previousTarget);
				diffTarget = nextTarget - previousTarget;
				previousTime = nextTime;
				nextTime = previousTime + Mathf.Abs(diffTarget / slope);
				diffTime = nextTime - previousTime;
			}
		}
		// percent runs from 0 to 1 across the current segment, and ease shapes the move from
		// previousTarget to nextTarget.
		var percent = (currentTime - previousTime) / diffTime;
		return amplitude * (previousTarget + ease.Evaluate(percent) * diffTarget);
	}
}
