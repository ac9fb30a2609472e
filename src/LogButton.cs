/*
 * Toggles logContainer when the backquote key is released, or when ButtonDown is held past
 * holdTimer seconds without a ButtonUp.
 */
using UnityEngine;

public class LogButton: MonoBehaviour
{
	public GameObject logText;
	public GameObject logContainer;
	bool down = false;
	float downTimer = 0;
	public float holdTimer = 3f;
	void Update() {
		if (down) {
			downTimer += Time.deltaTime;
		}
		if (downTimer > holdTimer) {
			// Clearing down means that holding the button longer cannot toggle again until it is
			// pressed anew.
			down = false;
			downTimer = 0f;
			logContainer.SetActive( !logContainer.activeSelf );
		}

		if (Input.GetKeyUp( KeyCode.BackQuote )) {
			logContainer.SetActive( !logContainer.activeSelf );
		}
	}
	public void Close() {
		logContainer.SetActive( false );
	}
	public void ButtonDown() {
		down = true;
		downTimer = 0f;
	}
	public void ButtonUp() {
		down = false;
		downTimer = 0f;
	}
}
