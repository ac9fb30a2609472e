using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What the touch detectors share. The result follows the first finger of the set; each detector
/// sets its state by its own rule.
/// </summary>
public abstract class ATouchDetector : ITouchDetector {

	protected GestureSettings settings;
	protected List<FingerMetrics> fingers;
	protected GestureResult result;
	readonly GestureType type;

	protected ATouchDetector(GestureType type){
		this.type = type;
	}

	public void SetSettings(GestureSettings settings){
		this.settings = settings;
	}

	public GestureResult Setup(List<FingerMetrics> metrics){
		fingers = metrics;
		result = new GestureResult (type);
		Track ();
		return result;
	}

	public bool Invariant(){
		return settings != null && result != null && fingers != null && fingers.Count == type.GetRequiredFingerCount ();
	}

	public virtual void OnTouchStart(){
	}

	/// <summary>
	/// Keeps the result's position and movement up to date; subclasses then apply their rule.
	/// </summary>
	public virtual void OnTouchChange(){
		Track ();
	}

	void Track(){
		result.position = finger.position;
		result.movement = finger.position - finger.startPosition;
	}

	public abstract void OnTouchEnd();

	protected FingerMetrics finger {
		get { return fingers [0]; }
	}

	protected float Distance(){
		return Vector2.Distance (finger.startPosition, finger.position);
	}

	protected bool Moved(){
		return Distance () > settings.moveThreshold;
	}

	/// <summary>
	/// An active result finishes; one that never became active is canceled.
	/// </summary>
	protected void FinishIfActive(){
		if (result.IsActive ())
			result.SetFinished ();
		else
			result.SetCanceled ();
	}
}
