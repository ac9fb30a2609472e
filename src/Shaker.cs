using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes its object, e.g. a camera or a panel, along a direction; the shake dies out over the
/// duration and the object ends where it rested.
/// </summary>
public class Shaker : MonoBehaviour {

	[Header("Settings")]
	public float distance = .2f;
	[Unit("Seconds")]
	public float duration = .4f;
	public float frequency = 12;

	Vector3 rest;
	bool shaking;

	public static void ShakeAll(Vector3 direction, float strength){
		foreach (var shaker in FindObjectsOfType<Shaker> ())
			shaker.Shake (direction, strength);
	}

	/// <summary>
	/// Each shaker along its own random direction.
	/// </summary>
	public static void ShakeAllRandom(float strength){
		foreach (var shaker in FindObjectsOfType<Shaker> ())
			shaker.Shake (Random.insideUnitCircle.normalized, strength);
	}

	/// <summary>
	/// The strength scales the set distance. A shake that starts during another keeps its rest.
	/// </summary>
	public void Shake(Vector3 direction, float strength){
		if (!shaking)
			rest = transform.localPosition;
		StopAllCoroutines ();
		StartCoroutine (shakeSequence (direction.normalized * distance * strength));
	}

	IEnumerator shakeSequence(Vector3 offset){
		shaking = true;
		for (float time = 0; time < duration; time += Time.deltaTime) {
			float fade = 1 - time / duration;
			transform.localPosition = rest + offset * fade * Mathf.Cos (time * frequency * 2 * Mathf.PI);
			yield return null;
		}
		transform.localPosition = rest;
		shaking = false;
	}
}
