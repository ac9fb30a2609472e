/*
 * Registers each awake manager in a static list, removed on destroy, so Get<T> can search every
 * manager's singletons list for a behaviour of type T, returning null if none matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingletonManager: MonoBehaviour {

	public int singletonsFound = 0;
	public List<MonoBehaviour> singletons = new List<MonoBehaviour> ();
	static List<SingletonManager> managers = new List<SingletonManager> ();

	void Awake () {
		managers.Add (this);
	}

	public static T Get <T> () where T: MonoBehaviour {
		foreach (var manager in managers) {
			foreach (var single in manager.singletons) {
				// The first match wins, in manager Awake order and then list order.
				if (single is T) {
					return single as T;
				}
			}
		}
		return null;
	}

	void OnDestroy () {
		managers.Remove (this);
	}
}
