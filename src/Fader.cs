/*
 * Each enable starts a fade of this object's Image alpha from startAlpha to zero at speed per
 * second. With the defaults the fade takes 0.8 seconds, and after that Update returns early.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fader: MonoBehaviour 
{
	private Image fadingForeground;

	public float startAlpha = 1.2f;
	public float speed = 1.5f;

	private float a;

	void Awake() {
		fadingForeground = GetComponent<Image>();
	}
	
	void OnEnable() {
		a = startAlpha;
	}

	void Update() {
		if ( a < .0001f ) { return; }
		a -= Time.deltaTime * speed;
		fadingForeground.color = fadingForeground.color.seta( a );
		if ( a < .0001f ) {
			a = 0;
			fadingForeground.color = fadingForeground.color.seta( a );
		}
	}
}
