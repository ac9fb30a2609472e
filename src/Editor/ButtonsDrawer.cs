using UnityEngine;
using UnityEditor;
using System.Reflection;

/// <summary>
/// One button per label in a row; a click calls that button's method on every selected object.
/// </summary>
[CustomPropertyDrawer(typeof(ButtonsAttribute))]
public class ButtonsDrawer : PropertyDrawer {

	public override void OnGUI(Rect position, SerializedProperty property, GUIContent label){
		string[] buttons = ((ButtonsAttribute)attribute).buttons;
		int count = buttons.Length / 2;
		float width = position.width / count;
		for (int i = 0; i < count; i++) {
			if (!GUI.Button (new Rect (position.x + i * width, position.y, width, position.height), buttons [2 * i]))
				continue;
			foreach (Object target in property.serializedObject.targetObjects)
				target.GetType ().GetMethod (buttons [2 * i + 1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (target, null);
		}
	}
}
