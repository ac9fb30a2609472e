/// <summary>
/// Active from the press, finished at the release.
/// </summary>
public class TouchDetector : ATouchDetector {

	public TouchDetector() : base(GestureType.TOUCH) {
	}

	public override void OnTouchStart(){
		result.SetActive ();
	}

	public override void OnTouchEnd(){
		FinishIfActive ();
	}
}
