// Stand-in for the Unity engine: audio playback, the device's battery, camera and vibrator,
// PlayerPrefs kept in a file, JsonUtility, the console and the inspector's marker attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        int samples, frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // This stub drops channels and stream and keeps only the name, sample count and
            // frequency, so length is samples over frequency; 44100 samples at 22050 Hz gives 2
            // seconds.
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }

        public float length { get { return samples / (float)frequency; } }
    }

    /// <summary>Plays its clip for the clip's length at its pitch as frames pass, then stops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public float volume = 1;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = clip != null && live;
        }

        internal void Advance(float deltaTime)
        {
            if (!isPlaying) return;
            time += deltaTime * pitch;
            // Playback always stops at the clip's end and there is no loop setting here, unlike
            // Unity's AudioSource.loop.
            if (time >= clip.length) { isPlaying = false; time = 0; }
        }
    }

    public enum BatteryStatus { Unknown, Charging, Discharging, NotCharging, Full }

    /// <summary>The host sets the readings as the device would report them.</summary>
    public static class SystemInfo
    {
        public static float batteryLevel { get; set; } = -1;
        public static BatteryStatus batteryStatus { get; set; }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public FilterMode filterMode { get; set; }
    }

    /// <summary>
    /// A camera feed of the size asked for; the host sets the rotation the device reports. Frames
    /// arrive from the frame after Play until Stop; before the first, the size reads 16 by 16 and the
    /// rotation 0.
    /// </summary>
    public class WebCamTexture : Texture
    {
        public static int deviceRotation;

        int requestedWidth, requestedHeight, playFrame;

        public WebCamTexture(int requestedWidth, int requestedHeight) { this.requestedWidth = requestedWidth; this.requestedHeight = requestedHeight; }

        public bool isPlaying { get; private set; }
        public bool didUpdateThisFrame { get { return isPlaying && Time.frameCount > playFrame; } }
        /// <summary>
        /// The size is exactly the one requested, whereas Unity may give the nearest size the
        /// camera supports.
        /// </summary>
        public int width { get { return didUpdateThisFrame ? requestedWidth : 16; } }
        public int height { get { return didUpdateThisFrame ? requestedHeight : 16; } }
        public int videoRotationAngle { get { return didUpdateThisFrame ? deviceRotation : 0; } }

        public void Play()
        {
            isPlaying = true;
            playFrame = Time.frameCount;
        }

        public void Stop() { isPlaying = false; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
    }

    /// <summary>The device's vibrator: each vibration is recorded, with its length where one is given.</summary>
    public static class Handheld
    {
        public static List<long?> vibrations = new List<long?>();

        public static void Vibrate() { vibrations.Add(null); }
    }

    /// <summary>
    /// The Java bridge, reaching only the Android vibrator service: a static field or a system
    /// service gives an object, and that object's vibrate(milliseconds) vibrates.
    /// </summary>
    public class AndroidJavaObject
    {
        protected string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }

        public T Call<T>(string methodName, params object[] args) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(methodName == "getSystemService" ? (string)args[0] : className + "." + methodName);
        }

        public void Call(string methodName, params object[] args)
        {
            if (className == "vibrator" && methodName == "vibrate") Handheld.vibrations.Add(Convert.ToInt64(args[0]));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>Kept in a JSON file at path, so values last from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(Path.GetTempPath(), "unity-playerprefs.json");
        static Dictionary<string, JsonElement> values;

        /// <summary>Stand-in only: where the host keeps the preferences.</summary>
        public static string path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // Every set rewrites the whole file at once, whereas Unity writes its preferences at
            // PlayerPrefs.Save or on quit.
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }

    /// <summary>
    /// Writes and reads the fields Unity serialises: public ones and [SerializeField] ones, of
    /// [Serializable] classes and structs, lists and arrays; enums as numbers.
    /// </summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Here a list, array, string or number at the top level is written as JSON of that kind,
        /// whereas Unity's JsonUtility only handles an object at the top level.
        /// </summary>
        public static string ToJson(object obj) { return ToNode(obj).ToJsonString(); }

        public static T FromJson<T>(string json) { return (T)FromNode(JsonNode.Parse(json), typeof(T)); }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))) yield return f;
        }

        static JsonNode ToNode(object value)
        {
            if (value == null) return null;
            Type type = value.GetType();
            if (type.IsEnum) return JsonValue.Create(Convert.ToInt64(value));
            if (value is string || type.IsPrimitive) return JsonValue.Create(value);
            if (value is System.Collections.IList list) return new JsonArray(list.Cast<object>().Select(ToNode).ToArray());
            // Fields of any class or struct are written here, with or without [Serializable],
            // whereas Unity skips a field whose own type lacks that mark.
            var node = new JsonObject();
            foreach (var f in Fields(type)) node[f.Name] = ToNode(f.GetValue(value));
            return node;
        }

        static object FromNode(JsonNode node, Type type)
        {
            if (node == null) return null;
            if (type.IsEnum) return Enum.ToObject(type, node.GetValue<long>());
            if (type == typeof(string) || type.IsPrimitive) return node.Deserialize(type);
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = node.AsArray().Select(n => FromNode(n, item)).ToArray();
                var array = Array.CreateInstance(item, items.Length);
                Array.Copy(items, array, items.Length);
                return type.IsArray ? array : Activator.CreateInstance(type, array);
            }
            object obj = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            foreach (var f in Fields(type))
                if (node.AsObject().TryGetPropertyValue(f.Name, out var value)) f.SetValue(obj, FromNode(value, f.FieldType));
            return obj;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }

    public class ExecuteInEditMode : Attribute { }
}
