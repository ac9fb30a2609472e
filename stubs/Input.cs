// Stand-in for the Unity engine: time, input (with setters for the host), screen, camera, layers
// and 2D physics point queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float delta)
        {
            deltaTime = delta;
            time += delta;
            // Real time moves in step with each simulated frame here, whereas in Unity it follows
            // the wall clock.
            realtimeSinceStartup += delta;
            timeSinceLevelLoad += delta;
            frameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    public enum KeyCode { None, Return, Escape, Space, BackQuote, C, P, F1, Pause, Mouse0, Mouse1, Mouse2 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// The host sets what the device reports; a press or release shows in GetKeyDown or GetKeyUp,
    /// and an axis reading in GetAxis, for the next frame only.
    /// </summary>
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        /// <summary>
        /// An axis that was never set reads 0 here, whereas Unity throws for an axis name that is
        /// not set up in the project.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>Stand-in only: the host presses or releases a key or mouse button (Mouse0 and on).</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed && held.Remove(key)) up.Add(key);
        }

        /// <summary>Stand-in only.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        /// <summary>Stand-in only: the touches of the coming frames.</summary>
        public static void SetTouches(params Touch[] current) { touches = current; }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            axes.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            touches = new Touch[0];
            mousePosition = acceleration = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 800;
        public static int height { get; set; } = 600;
    }

    /// <summary>An orthographic camera over the screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Takes the first enabled camera, with no check of the MainCamera tag that Unity's
        /// Camera.main requires.
        /// </summary>
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            var local = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public struct LayerMask
    {
        static Dictionary<string, int> layers;

        public static int NameToLayer(string layerName)
        {
            if (layers == null) Reset();
            return layers.TryGetValue(layerName, out var layer) ? layer : -1;
        }

        /// <summary>Stand-in only: names a user layer, as the project's settings would.</summary>
        public static void SetLayerName(int layer, string layerName)
        {
            if (layers == null) Reset();
            layers[layerName] = layer;
        }

        internal static void Reset()
        {
            layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public abstract bool OverlapPoint(Vector2 point);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 scale = transform.lossyScale, centre = transform.position;
            // This test ignores rotation, so a turned box is tested as if unturned, whereas
            // Unity's test follows the collider's rotation.
            return Mathf.Abs(point.x - centre.x - offset.x * scale.x) <= size.x / 2 * Mathf.Abs(scale.x)
                && Mathf.Abs(point.y - centre.y - offset.y * scale.y) <= size.y / 2 * Mathf.Abs(scale.y);
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && c.OverlapPoint(point)).ToArray();
        }
    }
}
