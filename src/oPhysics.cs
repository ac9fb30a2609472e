using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Hit tests at a screen point that keep the T components of the hits on one layer (a layer
/// number, as LayerMask.NameToLayer gives).
/// </summary>
public static class oPhysics {

	public enum Condition {
		LOWEST_Z
	}

	/// <summary>
	/// 2D colliders under the point, through the main camera; LOWEST_Z orders them by z, lowest first.
	/// </summary>
	public static List<T> ScreenRaycast2DAll<T>(Vector2 screenPosition, Condition condition, int layer) where T : Component {
		Vector2 point = Camera.main.ScreenToWorldPoint (screenPosition);
		return Physics2D.OverlapPointAll (point).Where (c => c.gameObject.layer == layer).OrderBy (c => c.transform.position.z)
			.Select (c => c.GetComponent<T> ()).Where (t => t != null).ToList ();
	}

	/// <summary>
	/// UI graphics under the point, as the event system's raycast orders them.
	/// </summary>
	public static List<T> GraphicsRaycastAll<T>(Vector2 screenPosition, int layer) where T : Component {
		var results = new List<RaycastResult> ();
		EventSystem.current.RaycastAll (new PointerEventData (EventSystem.current) { position = screenPosition }, results);
		return results.Where (r => r.gameObject.layer == layer).Select (r => r.gameObject.GetComponent<T> ()).Where (t => t != null).ToList ();
	}
}
