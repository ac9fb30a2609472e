using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the alpha of an image based on an animation curve
/// </summary>
public class AlphaLooper : MonoBehaviour {

	[Header ("Settings")]
	public float speed = 1.0f;
	public float maxAlpha = 1.0f;
	public float minAlpha = 0;
	public AnimationCurve alphaCurve;

	[Header ("References")]
	public Image image;
	public CanvasGroup canvasGroup;

	void Update () {
		if (image)
			image.color = image.color.seta (minAlpha + (maxAlpha - minAlpha) * alphaCurve.Evaluate (Time.time * speed));
		if (canvasGroup)
			canvasGroup.alpha = minAlpha + (maxAlpha - minAlpha) * alphaCurve.Evaluate (Time.time * speed);
	}
}
