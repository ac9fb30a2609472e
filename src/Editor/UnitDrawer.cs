/*
 * Draws a [Unit] field with its usual control and label in all but the row's last 60 pixels, and
 * puts the attribute's unit text in those 60.
 */
using UnityEngine;
using UnityEditor;

/// <summary>
/// The field, with its unit after it.
/// </summary>
[CustomPropertyDrawer(typeof(UnitAttribute))]
public class UnitDrawer : PropertyDrawer {

	const float unitWidth = 60;

	public override void OnGUI(Rect position, SerializedProperty property, GUIContent label){
		EditorGUI.PropertyField (new Rect (position.x, position.y, position.width - unitWidth, position.height), property, label);
		EditorGUI.LabelField (new Rect (position.xMax - unitWidth, position.y, unitWidth, position.height), ((UnitAttribute)attribute).unit);
	}
}
