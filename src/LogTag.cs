/*
 * A log tag button. Setup loads its on/off state from the OPrefs key "LogTag_" plus the tag, and
 * stores 1 (on) if that key is absent. OnClick flips and saves the state, dims an off tag to 0.55
 * alpha, and calls Log.Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogTag: MonoBehaviour
{
	public string tagName;
	public Text tagField;
	public bool active = true;
	public CanvasGroup group;

	public void Setup(string tag) {
		if (!OPrefs.HasKey( "LogTag_" + tag )) {
			OPrefs.SetInt( "LogTag_" + tag, 1 );
		}
		active = OPrefs.GetInt( "LogTag_" + tag ) == 1;
		group.alpha = active ? 1f : .55f;
		tagName = tag;
		tagField.text = tagName;
		
		this.name = "Log Tag \"" + tag + "\"";
	}

	public void OnClick() {
		active = !active;
		group.alpha = active ? 1f : .55f;
		OPrefs.SetInt( "LogTag_" + tagName, active ? 1 : 0 );
		Log.Refresh();
	}
}
