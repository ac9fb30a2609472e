// Stand-in for the Unity engine: the scene, the frame loop that drives it, and the serializer's
// filling of new components. PlayerLoop.Step and PlayerLoop.Reset are the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// One frame: Start, FixedUpdate steps, Update, coroutines, Invoke timers, LateUpdate,
        /// end-of-frame waits, then pending destroys.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            foreach (var source in Scene.Live<AudioSource>()) source.Advance(deltaTime);
            foreach (var c in Scene.Live<MonoBehaviour>())
                if (!c.started && c.live) { c.started = true; Scene.Call(c, "Start"); }
            // The number of FixedUpdate steps in one frame has no cap here, unlike Unity, where
            // Time.maximumDeltaTime limits how much fixed time a single frame can catch up.
            while (Scene.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Scene.fixedTime += Time.fixedDeltaTime;
                Scene.Send("FixedUpdate");
            }
            Scene.Send("Update");
            foreach (var co in Scene.Coroutines())
                if (!co.endOfFrame && Time.frameCount >= co.frame && Time.time >= co.until) Scene.Resume(co);
            foreach (var mb in Scene.objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                foreach (var invoke in mb.invokes.Where(i => i.Value <= Time.time + 1e-5f).ToList())
                    if (mb.invokes.Remove(invoke)) Scene.Call(mb, invoke.Key);
            Scene.Send("LateUpdate");
            Scene.endOfFrame = true;
            foreach (var co in Scene.Coroutines())
                if (co.endOfFrame && Time.frameCount >= co.frame) Scene.Resume(co);
            Scene.endOfFrame = false;
            foreach (var o in Scene.toDestroy.ToList()) Scene.DestroyNow(o);
            Scene.toDestroy.Clear();
            Input.EndFrame();
        }

        public static void Step(float deltaTime, int frames)
        {
            for (int i = 0; i < frames; i++) Step(deltaTime);
        }

        /// <summary>Empties the scene (OnDisable and OnDestroy run) and resets time, input and devices.</summary>
        public static void Reset()
        {
            foreach (var g in Scene.objects.Where(g => g.transform.parent == null).ToList()) Scene.DestroyNow(g);
            Scene.objects.Clear();
            Scene.toDestroy.Clear();
            Scene.fixedTime = 0;
            Time.Reset();
            Input.Reset();
            Random.rng = new System.Random(1);
            Screen.width = 800;
            Screen.height = 600;
            LayerMask.Reset();
            SystemInfo.batteryLevel = -1;
            SystemInfo.batteryStatus = BatteryStatus.Unknown;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Handheld.vibrations.Clear();
            WebCamTexture.deviceRotation = 0;
            Analytics.Analytics.Reset();
        }
    }

    static class Scene
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static float fixedTime;
        internal static bool endOfFrame;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static List<T> Live<T>() where T : Component
        {
            return objects.SelectMany(g => g.components).OfType<T>().Where(c => c.live).ToList();
        }

        internal static List<Coroutine> Coroutines()
        {
            return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().SelectMany(m => m.coroutines).ToList();
        }

        internal static void Send(string message)
        {
            foreach (var c in Live<MonoBehaviour>())
                if (c.started && c.live) Call(c, message);
        }

        /// <summary>
        /// Calls a parameterless method of any visibility, declared anywhere up the type chain; as in
        /// Unity, an exception it throws is logged and the frame goes on, and a routine it returns
        /// runs as a coroutine.
        /// </summary>
        internal static bool Call(object target, string name)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = target.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method == null) return false;
            try { if (method.Invoke(target, null) is IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        /// <summary>A yielded Coroutine, or an IEnumerator run as a nested one, holds the routine until it ends.</summary>
        internal static void Resume(Coroutine co)
        {
            if (co.done) return;
            if (!co.routine.MoveNext())
            {
                co.done = true;
                co.owner.coroutines.Remove(co);
                if (co.waiter != null) Resume(co.waiter);
                return;
            }
            object wait = co.routine.Current;
            if (wait is IEnumerator nested) wait = co.owner.StartCoroutine(nested);
            if (wait is Coroutine awaited && !awaited.done) { awaited.waiter = co; co.frame = int.MaxValue; return; }
            co.endOfFrame = wait is WaitForEndOfFrame;
            co.frame = Time.frameCount + (co.endOfFrame && !endOfFrame ? 0 : 1);
            co.until = wait is WaitForSeconds w ? Time.time + w.seconds - 1e-5f : 0;
        }

        /// <summary>Brings the object's components and its children to their active state.</summary>
        internal static void Refresh(GameObject g)
        {
            foreach (var c in g.components.ToList()) Refresh(c);
            foreach (var child in g.transform.children.ToList()) Refresh(child.gameObject);
        }

        internal static void Refresh(Component c)
        {
            bool active = !c.destroyed && c.gameObject.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour) Call(c, "Awake");
            }
            bool wanted = active && (!(c is Behaviour b) || b.enabled);
            if (wanted && !c.live)
            {
                c.live = true;
                if (c is MonoBehaviour) Call(c, "OnEnable");
            }
            else if (!wanted && c.live)
            {
                c.live = false;
                if (c is MonoBehaviour) Call(c, "OnDisable");
            }
            if (!active && c is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in g.components.ToList()) DestroyNow(c);
                g.destroyed = true;
                g.transform.AttachTo(null);
                objects.Remove(g);
                return;
            }
            var component = (Component)o;
            component.destroyed = true;
            Refresh(component);
            if (component is MonoBehaviour mb)
            {
                mb.invokes.Clear();
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            if (!(component is Transform)) component.gameObject.components.Remove(component);
        }
    }

    /// <summary>
    /// As Unity's serializer does, fills the public fields a script left null with new values:
    /// strings, lists, events, curves, gradients and [Serializable] classes.
    /// </summary>
    static class Serializer
    {
        internal static void Fill(object target, int depth)
        {
            if (depth > 7) return;
            // Only public fields are visited, unlike Unity's serializer, which treats private
            // fields marked [SerializeField] the same as public ones.
            foreach (var f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var t = f.FieldType;
                object v = f.GetValue(target);
                if (v == null && t == typeof(string)) f.SetValue(target, "");
                else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract
                    && (!t.IsGenericType || t.GetGenericTypeDefinition() == typeof(List<>)) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    if (v == null) f.SetValue(target, v = Activator.CreateInstance(t));
                    Fill(v, depth + 1);
                }
            }
        }
    }
}
