/// <summary>
/// Active once held in place for the hold time; canceled if the finger moves first.
/// </summary>
public class HoldDetector : ATouchDetector {

	public HoldDetector() : base(GestureType.HOLD) {
	}

	public override void OnTouchChange(){
		base.OnTouchChange ();
		if (!result.IsDetecting ())
			return;
		if (Moved ())
			result.SetCanceled ();
		else if (finger.GetDuration () >= settings.holdTime)
			result.SetActive ();
	}

	public override void OnTouchEnd(){
		FinishIfActive ();
	}
}
