using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// A pooled piece of confetti: flies out along its direction while it falls, then goes back into
/// the Pool.
/// </summary>
public class ConfettiPiece : MonoBehaviour {

	Image image;

	void Awake(){
		image = GetComponent<Image> ();
	}

	public void Setup(Vector2 direction, float shootDistance, float dropDistance, float size, float duration, Color color){
		image.color = color;
		transform.localScale = Vector3.one * size;
		StopAllCoroutines ();
		StartCoroutine (flySequence (direction * shootDistance, Vector3.down * dropDistance, duration));
	}

	/// <summary>
	/// The shot slows down while the fall speeds up, both over the duration.
	/// </summary>
	IEnumerator flySequence(Vector3 shot, Vector3 drop, float duration){
		for (float time = 0; time < duration; time += Time.deltaTime) {
			float percent = time / duration;
			transform.localPosition = shot * (1 - (1 - percent) * (1 - percent)) + drop * percent * percent;
			yield return null;
		}
		transform.localPosition = shot + drop;
		Pool.put (this);
	}
}
