using UnityEngine;

/// <summary>
/// Active while the finger is down and the device's acceleration passes the shake threshold.
/// </summary>
public class ShakeDetector : ATouchDetector {

	public ShakeDetector() : base(GestureType.SHAKE) {
	}

	public override void OnTouchChange(){
		base.OnTouchChange ();
		if (result.IsDetecting () && Input.acceleration.magnitude > settings.shakeAcceleration)
			result.SetActive ();
	}

	public override void OnTouchEnd(){
		FinishIfActive ();
	}
}
