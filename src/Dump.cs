using UnityEngine;

public static class Dump {

	static GameObject dump;

	/// <summary>
	/// Gathers run-time objects under one shared object named Dump, made on first use.
	/// </summary>
	public static void me(GameObject gameObject){
		if (dump == null)
			dump = new GameObject ("Dump");
		gameObject.transform.SetParent (dump.transform, true);
	}
}
