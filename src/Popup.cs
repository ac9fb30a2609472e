using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// The popup screen's content. ShowPopup opens it through FlowManager, and the setters return the
/// popup so that the calls chain.
/// </summary>
public class Popup : SingletonBehaviour<Popup>
{
	public enum ButtonStyle { POSITIVE, NEGATIVE }

	[Header("References")]
	public Text titleField;
	public Text messageField;
	public Text mainButtonLabel;
	public Image mainButtonImage;
	public GameObject extraButton;
	public Text extraButtonLabel;
	public Image extraButtonImage;
	public InputField inputField;

	[Header("Settings")]
	public Color positiveColor = new Color (.3f, .75f, .3f);
	public Color negativeColor = new Color (.85f, .3f, .3f);

	UnityAction mainCallback;
	UnityAction extraCallback;

	protected override void OnDestroying ()
	{ }

	protected override void OnEnabling ()
	{ }

	protected override void OnInitialize ()
	{ }

	/// <summary>
	/// Starts single-buttoned, with the input field hidden and emptied.
	/// </summary>
	public Popup ShowPopup(string title, string message)
	{
		titleField.text = title;
		messageField.text = message;
		extraButton.SetActive (false);
		inputField.text = string.Empty;
		inputField.gameObject.SetActive (false);
		FlowManager.Get ().ShowPopup ();
		return this;
	}

	public Popup SetDoubleButtoned()
	{
		extraButton.SetActive (true);
		return this;
	}

	public Popup SetMainButton(string label, UnityAction callback, ButtonStyle style)
	{
		mainButtonLabel.text = label;
		mainButtonImage.color = GetColor (style);
		mainCallback = callback;
		return this;
	}

	public Popup SetExtraButton(string label, UnityAction callback, ButtonStyle style)
	{
		extraButtonLabel.text = label;
		extraButtonImage.color = GetColor (style);
		extraCallback = callback;
		return this;
	}

	public Popup ShowInputField(bool show)
	{
		inputField.gameObject.SetActive (show);
		return this;
	}

	// The buttons' onClick handlers: each closes the popup, then calls its callback, if any.
	public void OnMainButton()
	{
		FlowManager.Get ().HidePopup ();
		if (mainCallback != null)
			mainCallback ();
	}

	public void OnExtraButton()
	{
		FlowManager.Get ().HidePopup ();
		if (extraCallback != null)
			extraCallback ();
	}

	Color GetColor(ButtonStyle style)
	{
		return style == ButtonStyle.POSITIVE ? positiveColor : negativeColor;
	}
}
