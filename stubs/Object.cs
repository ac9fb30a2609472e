// Stand-in for the Unity engine: scene objects, components, their lifecycle, messages and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj) Scene.toDestroy.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Scene.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        /// <summary>
        /// Deep-copies the original's hierarchy; fields that pointed inside it point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            copy.transform.AttachTo(parent);
            Scene.Refresh(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { layer = source.layer };
            copy.active = source.activeSelf;
            map[source] = copy;
            foreach (var c in source.components)
                map[c] = copy.Attach(c.GetType());
            foreach (var child in source.transform.children)
                Clone(child.gameObject, map).transform.AttachTo(copy.transform);
            return copy;
        }

        static readonly Type[] engineBases = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Transform) };

        /// <summary>
        /// Copies every instance field, including private and non-serialized ones, from each level
        /// of the script's type down to the first engine base. Unity's Instantiate copies only
        /// serialized fields. References to objects inside the copied hierarchy are redirected to
        /// their copies.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform t)
            {
                var tt = (Transform)to;
                tt.localPosition = t.localPosition; tt.localRotation = t.localRotation; tt.localScale = t.localScale;
            }
            if (from is Behaviour b) ((Behaviour)to).enabledState = b.enabledState;
            for (var type = from.GetType(); !engineBases.Contains(type); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    f.SetValue(to, v is Object o && map.TryGetValue(o, out var mapped) ? mapped : v);
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        public int layer;

        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(typeof(Transform));
            Scene.objects.Add(this);
            foreach (var type in components) AddComponent(type);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Scene.Refresh(this);
        }

        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform != null) t.Replace(transform);
                components.Remove(transform);
                components.Insert(0, t);
                transform = t;
            }
            else components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// UI graphics turn the object's Transform into a RectTransform, as their requirement does.
        /// </summary>
        public Component AddComponent(Type type)
        {
            if (typeof(UI.Graphic).IsAssignableFrom(type) && !(transform is RectTransform))
                Attach(typeof(RectTransform));
            var c = Attach(type);
            Serializer.Fill(c, 0);
            Scene.Refresh(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (var child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Deliver(methodName) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Broadcast(methodName) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        bool Broadcast(string methodName)
        {
            bool received = Deliver(methodName);
            foreach (var child in transform.children.ToList())
                received |= child.gameObject.Broadcast(methodName);
            return received;
        }

        bool Deliver(string methodName)
        {
            if (!activeInHierarchy) return false;
            bool received = false;
            foreach (var c in components.ToList())
                received |= c is MonoBehaviour && Scene.Call(c, methodName);
            return received;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started, live;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, options);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.BroadcastMessage(methodName, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledState = true;

        public bool enabled
        {
            get { return enabledState; }
            set { enabledState = value; Scene.Refresh(this); }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal Coroutine waiter;
        internal int frame;
        internal float until;
        internal bool endOfFrame, done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

        /// <summary>Runs to the first yield at once; refused on an inactive object.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { routine = routine, owner = this };
            coroutines.Add(co);
            Scene.Resume(co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        }

        public void CancelInvoke()
        {
            invokes.Clear();
        }
    }
}
