/// <summary>
/// Receives start, update and end callbacks for input on an InteractionHotspot.
/// </summary>
public interface IInputListener {
  void OnInputStart(InteractionHotspot hotspot, InputResult result);
  void OnInputUpdate(InteractionHotspot hotspot, InputResult result);
  void OnInputEnd(InteractionHotspot hotspot, InputResult result);
}
