/// <summary>
/// Holds an input's type and float reading; starts in State.DETECTING.
/// </summary>
public class InputResult : InteractionResult {

	public InputType type;
	public float floatValue;

	public InputResult(InputType type) : base(State.DETECTING) {
		this.type = type;
	}
}
