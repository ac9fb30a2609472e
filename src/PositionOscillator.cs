/*
 * Registers with a Timer while enabled and on each update sets local position to startPosition
 * plus factor times direction times curve at time * speed + offset. For example, factor 2, an
 * upward direction and a curve value of 0.5 put the object one unit above start.
 */
using UnityEngine;

public class PositionOscillator: MonoBehaviour, ITimerListener 
{
	[Header("Settings")]
	public Timer timer;
	public float offset;
	public Vector3 direction;
	public AnimationCurve curve;
	public bool randomOffset;
	public float factor = 1;
	public float speed = 1;
	public bool useStartPosition = true;

	[Header("State")]
	[ReadOnly]
	public Vector3 startPosition = Vector3.zero;

	void Awake() {
		if (useStartPosition) {
			startPosition = transform.localPosition;
		}
		if (randomOffset) {
			offset -= Randomg.Range( 1000f );
		}
	}
	void OnEnable() {
		timer.AddListener( this );
	}
	void OnDisable() {
		timer.RemoveListener( this );
	}

	public void OnTimerUpdate( float time ) {
		transform.localPosition = startPosition + factor * direction * curve.Evaluate( time * speed + offset );
	}

}
