/// <summary>
/// An input's stage: inactive, or its start, update or end.
/// </summary>
public enum InputState {
	INACTIVE,
	START,
	UPDATE,
	END
}
