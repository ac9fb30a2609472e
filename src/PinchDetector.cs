using UnityEngine;

/// <summary>
/// Two fingers: active once their distance has changed by more than the move threshold, with the
/// result's scale the current distance over the starting one.
/// </summary>
public class PinchDetector : ATouchDetector {

	float startSpread;

	public PinchDetector() : base(GestureType.PINCH) {
	}

	float Spread(){
		return Vector2.Distance (fingers [0].position, fingers [1].position);
	}

	public override void OnTouchStart(){
		startSpread = Spread ();
	}

	public override void OnTouchChange(){
		base.OnTouchChange ();
		if (result.IsDetecting () && Mathf.Abs (Spread () - startSpread) > settings.moveThreshold)
			result.SetActive ();
		if (result.IsActive ())
			result.scale = Spread () / startSpread;
	}

	public override void OnTouchEnd(){
		FinishIfActive ();
	}
}
