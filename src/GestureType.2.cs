/// <summary>
/// Gesture kinds; keep the order stable if values are stored as integers.
/// </summary>
public enum GestureType {
  TAP,
  DRAG,
  SWIPE,
  HOLD,
  SHAKE,
  PINCH,
  TOUCH
}
