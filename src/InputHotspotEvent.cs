/*
 * Pairs one input type on a hotspot with an optional listener GameObject and start and end
 * UnityEvents. Initialize binds the hotspot and looks up the IInputListener; the On methods
 * forward results with that hotspot.
 */
using UnityEngine;

[System.Serializable]
public class InputHotspotEvent {

	[HideInInspector] public string name;
	public InputType type;

	[Tooltip("A component on this gameobject MUST implement the IInputListener!")]
	public GameObject listener;
	public UnityEngine.Events.UnityEvent onStart;
	public UnityEngine.Events.UnityEvent onEnd;

	IInputListener iInputListener;
	InteractionHotspot hotspot;


	public void SetName(){
		name = type.ToString ();
	}

	public void Initialize(InteractionHotspot hotspot){
		this.hotspot = hotspot;
		if (listener == null)
			return;
		// A missing interface leaves the field null, so the listener calls below are skipped.
		iInputListener = listener.GetComponent<IInputListener> ();
		if (iInputListener == null) {
			Log.e ("InputHotspotEvent", "A GameObject was set as listener, but does not contain a component that is an IInputListener!");
		}
	}

	public void OnStart(InputResult result){
		// The UnityEvents fire on start and end only, never on update.
		onStart.Invoke ();
		if (iInputListener != null) {
			iInputListener.OnInputStart(this.hotspot, result);
		}
	}

	public void OnUpdate(InputResult result){
		if (iInputListener != null) {
			iInputListener.OnInputUpdate(this.hotspot, result);
		}
	}

	public void OnEnd(InputResult result){
		onEnd.Invoke ();
		if (iInputListener != null) {
			iInputListener.OnInputEnd(this.hotspot, result);
		}
	}

}
