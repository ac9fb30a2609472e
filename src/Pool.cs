using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps copies that were put back, per original, and hands them out again before making new ones.
/// </summary>
public static class Pool {

	static Dictionary<GameObject, List<GameObject>> free = new Dictionary<GameObject, List<GameObject>>();
	static Dictionary<GameObject, GameObject> originals = new Dictionary<GameObject, GameObject>();

	public static GameObject get(GameObject original){
		return get (original, null);
	}

	/// <summary>
	/// The copy is placed under parent.
	/// </summary>
	public static T get<T>(Component parent, T original) where T : Component {
		return get (original.gameObject, parent.transform).GetComponent<T> ();
	}

	static GameObject get(GameObject original, Transform parent){
		GameObject copy = null;
		List<GameObject> list;
		// Copies destroyed since they were put back count as null and are skipped.
		if (free.TryGetValue (original, out list)) {
			while (copy == null && list.Count > 0)
				copy = list.Shift ();
		}
		if (copy == null) {
			copy = Object.Instantiate (original, parent);
			originals.Add (copy, original);
		} else if (parent != null) {
			copy.transform.SetParent (parent, false);
		}
		copy.SetActive (true);
		return copy;
	}

	/// <summary>
	/// Deactivates the object; only a copy that the pool made is kept, and only once.
	/// </summary>
	public static void put(Component component){
		GameObject copy = component.gameObject;
		copy.SetActive (false);
		GameObject original;
		if (originals.TryGetValue (copy, out original))
			free.GetOrSet (original, () => new List<GameObject> ()).AddUnique (copy);
	}

	public static void putChildren(Component parent){
		for (int i = 0; i < parent.transform.childCount; i++)
			put (parent.transform.GetChild (i));
	}
}
