/*
 * Pairs one gesture type on a hotspot with an optional listener GameObject and a finished
 * UnityEvent. Initialize stores the hotspot and looks up the IGestureListener once; the On methods
 * then forward each result together with that hotspot.
 */
using UnityEngine;

[System.Serializable]
public class GestureHotspotEvent {

	[HideInInspector] public string name;
	public GestureType type;

	[Tooltip("A component on this gameobject MUST implement the IGestureListener!")]
	public GameObject listener;

	public UnityEngine.Events.UnityEvent onFinished;



	IGestureListener iGestureListener;
	InteractionHotspot hotspot;


	public void SetName(){
		name = type.ToString ();
	}

	public void Initialize(InteractionHotspot hotspot){
		this.hotspot = hotspot;
		if (listener == null)
			return;
		// If no component implements the interface, the field stays null and every callback below
		// is silently skipped.
		iGestureListener = listener.GetComponent<IGestureListener> ();
		if (iGestureListener == null) {
			Log.e ("GestureHotspotEvent", "A GameObject was set as listener, but does not contain a component that is an IGestureListener!");
		}
	}

	public void OnResult(GestureResult activeResult){
		if (iGestureListener != null) {
			iGestureListener.OnGestureResult (this.hotspot, activeResult);
		}
	}

	public void OnRevoked(GestureResult revokedResult){
		if (iGestureListener != null) {
			iGestureListener.OnGestureRevoked (this.hotspot, revokedResult);
		}
	}

	public void OnCanceled(GestureResult canceledResult){
		if (iGestureListener != null) {
			iGestureListener.OnGestureCanceled (this.hotspot, canceledResult);
		}
	}

	public void OnFinished(GestureResult finishedResult){
		// Only the finished case fires the UnityEvent, and it fires even without a listener.
		onFinished.Invoke ();
		if (iGestureListener != null) {
			iGestureListener.OnGestureFinished (this.hotspot, finishedResult);
		}
	}
}
