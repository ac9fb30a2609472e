/// <summary>
/// The thresholds that the touch detectors read.
/// </summary>
[System.Serializable]
public class GestureSettings {
	[Unit("px")]
	public float moveThreshold = 20;
	[Unit("Seconds")]
	public float tapTime = .3f;
	[Unit("Seconds")]
	public float holdTime = .6f;
	[Unit("px")]
	public float swipeDistance = 150;
	[Unit("Seconds")]
	public float swipeTime = .5f;
	[Unit("g")]
	public float shakeAcceleration = 2;
}
