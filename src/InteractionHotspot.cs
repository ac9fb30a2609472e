/*
 * Routes input and gesture results to configured event entries. Each entry is initialized with
 * this hotspot and may be given a listener through SetListener. After that it receives only the
 * Send calls whose result type equals its own type. Every Send method logs under the "Hotspot" tag
 * before forwarding and does nothing once OnDestroy has run. When the object is selected in the
 * editor, the entries are renamed and message reports whether a 2D collider or a RectTransform is
 * present.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteractionHotspot: MonoBehaviour {

	public List<InputHotspotEvent> input = new List<InputHotspotEvent>();
	public List<GestureHotspotEvent> gestures = new List<GestureHotspotEvent>();

	/// <summary>
	/// Set in OnDestroy and checked by Invariant, so Send calls that arrive during teardown are
	/// dropped.
	/// </summary>
	private bool destroyed = false;

	[ReadOnly]
	public string message;

	private void Awake() {
		foreach (InputHotspotEvent ip in input) {
			ip.Initialize( this );
		}
		foreach (GestureHotspotEvent h in gestures) {
			h.Initialize( this );
		}
	}

	/// <summary>
	/// Awake and OnEnable both run when the object first becomes active, so each entry's Initialize
	/// runs twice then, and once more on every later enable.
	/// </summary>
	private void OnEnable() {
		Awake();
	}
	private void OnDestroy() {
		destroyed = true;
	}

	/// <summary>
	/// A listener that implements both interfaces is attached to both lists, and one that
	/// implements neither changes nothing. Entries are initialized again after their listener
	/// changes.
	/// </summary>
	public void SetListener(GameObject listener) {
		if (listener.GetComponent<IGestureListener>() != null) {
			foreach (GestureHotspotEvent h in gestures) {
				h.listener = listener;
				h.Initialize( this );
			}
		}
		if (listener.GetComponent<IInputListener>() != null) {
			foreach (InputHotspotEvent ip in input) {
				ip.listener = listener;
				ip.Initialize( this );
			}
		}
	}

	bool Invariant() {
		return !destroyed;
	}

	public void SendInputStart(InputResult result) {
		if (!Invariant()) { return; }
		foreach (InputHotspotEvent ip in input) {
			// Several entries may share a type, and each matching entry is notified in list order.
			if ( ip.type != result.type ) { continue; }
			// The log text is the hotspot name, then a tilde and the listener name when a listener
			// is set, then the method and the entry type.
			Log.m( "Hotspot", name + (ip.listener==null?string.Empty:"~" + ip.listener.name) + ".SendInputStart(" + ip.type + ")" );
			ip.OnStart( result );
		}
	}

	public void SendInputUpdate(InputResult result) {
		if (!Invariant()) { return; }
		foreach (InputHotspotEvent ip in input) {
			if ( ip.type != result.type ) { continue; }
			Log.m( "Hotspot", name + (ip.listener==null?string.Empty:"~" + ip.listener.name) + ".SendInputUpdate(" + ip.type + ")" );
			ip.OnUpdate( result );
		}
	}

	public void SendInputEnd(InputResult result) {
		if (!Invariant()) { return; }
		foreach (InputHotspotEvent ip in input) {
			if ( ip.type != result.type ) { continue; }
			Log.m( "Hotspot", name + (ip.listener==null?string.Empty:"~" + ip.listener.name) + ".SendInputEnd(" + ip.type + ")" );
			ip.OnEnd( result );
		}
	}

	public void SendGestureResult(GestureResult result) {
		if (!Invariant()) { return; }
		foreach (GestureHotspotEvent h in gestures) {
			if ( h.type != result.type ) { continue; }
			Log.m( "Hotspot", name + (h.listener==null?string.Empty:"~" + h.listener.name) + ".SendGestureResult(" + h.type + ")" );
			h.OnResult( result );
		}
	}
	public void SendGestureRevoked(GestureResult revokedResult) {
		if (!Invariant()) { return; }
		foreach (GestureHotspotEvent h in gestures) {
			if ( h.type != revokedResult.type ) { continue; }
			Log.m( "Hotspot", name + (h.listener==null?string.Empty:"~" + h.listener.name) + ".SendGestureRevoked(" + h.type + ")" );
			h.OnRevoked( revokedResult );
		}
	}
	public void SendGestureFinished(GestureResult finishedResult) {
		if (!Invariant()) { return; }
		foreach (GestureHotspotEvent h in gestures) {
			if ( h.type != finishedResult.type ) { continue; }
			Log.m( "Hotspot", name + (h.listener==null?string.Empty:"~" + h.listener.name) + ".SendGestureFinished(" + h.type + ")" );
			h.OnFinished( finishedResult );
		}
	}
	public void SendGestureCanceled(GestureResult canceledResult) {
		if (!Invariant()) { return; }
		foreach (GestureHotspotEvent h in gestures) {
			if ( h.type != canceledResult.type ) { continue; }
			Log.m( "Hotspot", name + (h.listener==null?string.Empty:"~" + h.listener.name) + ".SendGestureCanceled(" + h.type + ")" );
			h.OnCanceled( canceledResult );
		}
	}

	void OnDrawGizmosSelected() {
		foreach (GestureHotspotEvent h in gestures) {
			if (h != null) {
				h.SetName();
			}
		}
		foreach (InputHotspotEvent ip in input) {
			if (ip != null) {
				ip.SetName();
			}
		}
		// Either component is accepted, since the check fails only when both are absent.
		if (gameObject.GetComponent<Collider2D>() == null && GetComponent<RectTransform>() == null) {
			message = "MISSING 2D COLLIDER or CANVAS ELEMENTS!";
		} else {
			message = "All seems fine and ready to be used";
		}
	}
}
