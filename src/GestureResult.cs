using UnityEngine;

/// <summary>
/// A gesture's result: where it is on screen, how far it moved since the start, and for a pinch
/// the current distance between the fingers over the starting one.
/// </summary>
public class GestureResult : InteractionResult {

	public GestureType type;
	public Vector2 position;
	public Vector2 movement;
	public float scale = 1;

	public GestureResult(GestureType type) : base(State.DETECTING) {
		this.type = type;
	}
}
