/// <summary>
/// One kind of input: subclasses tell each frame's state through doDetect, and Detect keeps the
/// result's state in step.
/// </summary>
public abstract class AInputDetector {

	public readonly InputType type;

	public InputResult result { get; private set; }

	protected AInputDetector(InputType type){
		this.type = type;
	}

	protected abstract InputState doDetect();
	protected abstract void doReset();

	protected void CreateInputResult(){
		result = new InputResult (type);
	}

	/// <summary>
	/// Runs the frame's detection: the result turns active at START and finished at END, after
	/// which the detector is reset.
	/// </summary>
	public InputState Detect(){
		InputState state = doDetect ();
		if (state == InputState.START) {
			result.SetActive ();
		} else if (state == InputState.END) {
			result.SetFinished ();
			doReset ();
		}
		return state;
	}
}
