using UnityEngine;

/// <summary>
/// START on key down, UPDATE while held, END once the key is no longer held.
/// </summary>
public class KeyDetector : AInputDetector {

	readonly KeyCode key;
	bool pressed;

	public KeyDetector(InputType type, KeyCode key) : base(type) {
		this.key = key;
	}

	protected override InputState doDetect(){
		if (Input.GetKeyDown (key)) {
			CreateInputResult ();
			pressed = true;
			return InputState.START;
		}
		if (!pressed)
			return InputState.INACTIVE;
		return Input.GetKey (key) ? InputState.UPDATE : InputState.END;
	}

	protected override void doReset(){
		pressed = false;
	}
}
