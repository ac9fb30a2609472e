/// <summary>
/// Finished at a release that covered the swipe distance within the swipe time, else canceled.
/// </summary>
public class SwipeDetector : ATouchDetector {

	public SwipeDetector() : base(GestureType.SWIPE) {
	}

	public override void OnTouchEnd(){
		base.OnTouchChange ();
		if (result.IsDetecting () && Distance () >= settings.swipeDistance && finger.GetDuration () <= settings.swipeTime)
			result.SetFinished ();
		else
			result.SetCanceled ();
	}
}
