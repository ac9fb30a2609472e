using UnityEngine;

public static class V3 {

	public static Vector3 up { get { return Vector3.up; } }
	public static Vector3 zero { get { return Vector3.zero; } }
}
