/// <summary>
/// Active once the finger moves past the move threshold, finished at the release.
/// </summary>
public class DragDetector : ATouchDetector {

	public DragDetector() : base(GestureType.DRAG) {
	}

	public override void OnTouchChange(){
		base.OnTouchChange ();
		if (result.IsDetecting () && Moved ())
			result.SetActive ();
	}

	public override void OnTouchEnd(){
		FinishIfActive ();
	}
}
