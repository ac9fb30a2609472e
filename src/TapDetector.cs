/// <summary>
/// Finished at a release within the move threshold and the tap time; canceled as soon as the
/// finger moves or stays too long.
/// </summary>
public class TapDetector : ATouchDetector {

	public TapDetector() : base(GestureType.TAP) {
	}

	public override void OnTouchChange(){
		base.OnTouchChange ();
		if (result.IsDetecting () && (Moved () || finger.GetDuration () > settings.tapTime))
			result.SetCanceled ();
	}

	public override void OnTouchEnd(){
		if (result.IsDetecting () && !Moved () && finger.GetDuration () <= settings.tapTime)
			result.SetFinished ();
		else
			result.SetCanceled ();
	}
}
