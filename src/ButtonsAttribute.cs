using UnityEngine;

public class ButtonsAttribute : PropertyAttribute {

	/// <summary>
	/// Label and method name, pair by pair.
	/// </summary>
	public readonly string[] buttons;

	public ButtonsAttribute(params string[] buttons){
		this.buttons = buttons;
	}
}
