// Stand-in for the Unity engine: the Unity editor, only what the property drawers in src/Editor/ call, and an
// inspector that draws a selection's fields through them. A button reports a click when the host
// has said which one is clicked; every field and label drawn is recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float xMax { get { return x + width; } }
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public static class GUI
    {
        public static bool enabled { get; set; } = true;

        /// <summary>
        /// Stand-in only: the label of the button the user clicks during the next draw, or the field's
        /// row and the label, as row/label.
        /// </summary>
        public static string clicked;
        internal static string row;

        public static bool Button(Rect position, string text)
        {
            if (text != clicked && row + "/" + text != clicked) return false;
            clicked = null;
            return true;
        }
    }
}

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomPropertyDrawer : Attribute
    {
        internal Type type;
        public CustomPropertyDrawer(Type type) { this.type = type; }
    }

    public class SerializedObject
    {
        public UnityEngine.Object[] targetObjects { get; private set; }
        public SerializedObject(UnityEngine.Object[] targets) { targetObjects = targets; }
    }

    public class SerializedProperty
    {
        public SerializedObject serializedObject { get; internal set; }
    }

    public abstract class PropertyDrawer
    {
        public PropertyAttribute attribute { get; internal set; }
        public virtual void OnGUI(Rect position, SerializedProperty property, GUIContent label) { }
    }

    public static class EditorGUI
    {
        /// <summary>Stand-in only: what was drawn, a line per field or label; a disabled field is marked so.</summary>
        public static List<string> drawn = new List<string>();

        public static void PropertyField(Rect position, SerializedProperty property, GUIContent label, bool includeChildren = false)
        {
            drawn.Add(label.text + (GUI.enabled ? "" : " [disabled]"));
        }

        public static void LabelField(Rect position, string label)
        {
            drawn.Add(label);
        }
    }

    /// <summary>
    /// Stand-in only: draws the serialised fields of the selected objects, each through the drawer of
    /// its attribute; a click that no button took is dropped.
    /// </summary>
    public static class Inspector
    {
        public static void Draw(params UnityEngine.Object[] targets)
        {
            var selection = new SerializedObject(targets);
            var drawers = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .Where(t => t.IsSubclassOf(typeof(PropertyDrawer)) && t.IsDefined(typeof(CustomPropertyDrawer)))
                .ToDictionary(t => t.GetCustomAttribute<CustomPropertyDrawer>().type);
            float y = 0;
            foreach (var field in targets[0].GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)) || field.IsDefined(typeof(HideInInspector))) continue;
                var position = new Rect(0, y += 18, 300, 18);
                var property = new SerializedProperty { serializedObject = selection };
                var label = new GUIContent(field.Name);
                var attribute = field.GetCustomAttributes<PropertyAttribute>().FirstOrDefault(a => drawers.ContainsKey(a.GetType()));
                if (attribute == null) { EditorGUI.PropertyField(position, property, label); continue; }
                var drawer = (PropertyDrawer)Activator.CreateInstance(drawers[attribute.GetType()]);
                drawer.attribute = attribute;
                GUI.row = field.Name;
                drawer.OnGUI(position, property, label);
            }
            GUI.clicked = null;
        }
    }
}
