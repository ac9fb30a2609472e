/// <summary>
/// Receives a gesture's outcome for an InteractionHotspot: a result when one is produced, and a
/// later notice if it is revoked, canceled or finished.
/// </summary>
public interface IGestureListener {
  void OnGestureResult(InteractionHotspot hotspot,
                       GestureResult activeResult);
  void OnGestureRevoked(InteractionHotspot hotspot,
                        GestureResult revokedResult);
  void OnGestureCanceled(InteractionHotspot hotspot,
                         GestureResult canceledResult);
  void OnGestureFinished(InteractionHotspot hotspot,
                         GestureResult finishedResult);
}
