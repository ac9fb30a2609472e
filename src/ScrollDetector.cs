/*
 * Reports mouse wheel scrolling as the SCROLL input type.
 */
using UnityEngine;

public class ScrollDetector : AInputDetector {

	public ScrollDetector() : base(InputType.SCROLL) {
	}

	protected override InputState doDetect(){
		float axis = Input.GetAxis ("Mouse ScrollWheel");
		// Any nonzero wheel value ends the input in the same frame, so each scroll step is one
		// complete input.
		if (axis != 0) {
			CreateInputResult ();
			result.floatValue = axis;
			return InputState.END;
		}
		return InputState.INACTIVE;
	}

	protected override void doReset(){
		
	}

}
