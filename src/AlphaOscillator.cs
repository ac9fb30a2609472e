/*
 * Fades the alpha of a SpriteRenderer, Image and Text on this object, or on its children if they
 * are not found here, along a sine wave between minAlpha and maxAlpha. Each one present gets the
 * same alpha every frame, and its RGB values are left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaOscillator : MonoBehaviour {

	[Header("Settings")]
	public float minAlpha = 0;
	public float maxAlpha = 1;
	public float period = 1;

	float avgAlpha;
	float radAlpha;

	SpriteRenderer spriteRenderer;
	Image image;
	Text text;

	void Awake() {

		spriteRenderer = GetComponent<SpriteRenderer>();
		if (!spriteRenderer) {
			spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		}
		image = GetComponent<Image>();
		if (!image) {
			image = GetComponentInChildren<Image>();
		}
		text = GetComponent<Text>();
		if (!text) {
			text = GetComponentInChildren<Text>();
		}

		period = Mathf.Max( period, .1f );
		avgAlpha = .5f * ( minAlpha + maxAlpha );
		// For example, min 0.2 and max 0.8 give avg 0.5 and rad 0.3, so the alpha swings from 0.2
		// to 0.8. Period is at least 0.1 seconds.
		radAlpha = avgAlpha - minAlpha;
	}

	void Update() {
		float time = Time.timeSinceLevelLoad;
		float a = avgAlpha + radAlpha * Mathf.Sin( time * 2 * Mathf.PI / period );
		if (spriteRenderer) {
			Color c = spriteRenderer.color;
			c.a = a;
			spriteRenderer.color = c;
		}
		if (image) {
			Color c = image.color;
			c.a = a;
			image.color = c;
		}
		if (text) {
			Color c = text.color;
			c.a = a;
			text.color = c;
		}
	}
}
