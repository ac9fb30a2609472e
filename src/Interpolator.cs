/*
 * Each enable restarts a move of local position from positionStart to positionEnd, weighted by
 * positionCurve at elapsed seconds times speed. A curve value of 0.25 gives 75% start and 25% end.
 */
using UnityEngine;

public class Interpolator: MonoBehaviour {

	public AnimationCurve positionCurve;
	public Vector3 positionStart;
	public Vector3 positionEnd;

	public float speed = 1f;
	private float startTime;

	void OnEnable() {
		startTime = Time.time;
		Update();
	}

	void Update() {
		float percent = positionCurve.Evaluate( ( Time.time - startTime ) * speed );
		transform.localPosition = ( positionStart ) * ( 1 - percent ) + ( positionEnd ) * percent;
	}
}
