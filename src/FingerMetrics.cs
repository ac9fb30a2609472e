using UnityEngine;

/// <summary>
/// One pressed finger; the mouse is finger -1.
/// </summary>
public class FingerMetrics {

	public readonly int fingerID;
	public readonly Vector2 startPosition;
	public Vector2 position;
	readonly float startTime;

	public FingerMetrics(int fingerID, Vector2 position){
		this.fingerID = fingerID;
		this.startPosition = position;
		this.position = position;
		startTime = Time.time;
	}

	/// <summary>
	/// Seconds since the press.
	/// </summary>
	public float GetDuration(){
		return Time.time - startTime;
	}
}
