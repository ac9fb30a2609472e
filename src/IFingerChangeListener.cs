/*
 * Receives finger press, move and release callbacks with a position, plus a general update notice.
 */
using UnityEngine;

public interface IFingerChangeListener {
  void OnFingerPressed(FingerMetrics finger, Vector2 position);
  void OnFingerMoved(FingerMetrics finger, Vector2 position);
  void OnFingerReleased(FingerMetrics finger, Vector2 position);
  void OnFingersUpdated();
}
