// Stand-in for the game engine (Unity) that loads the configurator's scripts: a plain object tree, life
// cycle, coroutines, resources from the Resources folder and the few services the scripts call, with
// only the members they use. There is no renderer: cameras and render textures give blank pixels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal bool IsAlive { get { return !destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return other is Object o ? this == o : ReferenceEquals(this, other); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original, null, false); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Engine.Clone(original, parent, false); }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return Engine.Clone(original, parent, worldPositionStays); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Clone(original, null, false);
            Transform t = Engine.TransformOf(copy);
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Engine.Clone(original, parent, true);
            Transform t = Engine.TransformOf(copy);
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }

        public static void Destroy(Object obj) { Engine.DestroyLater(obj); }

        /// <summary>
        /// The delay is ignored here, so the object goes at the end of the current frame like
        /// Destroy(obj), unlike Unity, which destroys it once the given number of seconds has
        /// passed.
        /// </summary>
        public static void Destroy(Object obj, float delay) { Engine.DestroyLater(obj); }

        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static T FindObjectOfType<T>() where T : Object { return Engine.Find<T>().FirstOrDefault(); }

        public static Object FindObjectOfType(Type type) { return Engine.Find<Object>().FirstOrDefault(type.IsInstanceOfType); }

    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            AddComponentInternal(typeof(Transform));
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (asset || destroyed) return false;
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.active || t.gameObject.asset) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(components[0] is RectTransform))
            {
                var rect = new RectTransform();
                Transform old = transform;
                rect.gameObject = this;
                rect.CopyFrom(old);
                components[0] = rect;
                return rect;
            }
            Component c = AddComponentInternal(type);
            Engine.ComponentAdded(c);
            return c;
        }

        internal Component AddComponentInternal(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            bool active = true;
            for (Transform t = transform; t != null; t = t.parent) active &= t.gameObject.active;
            if (includeInactive || active) Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children.ToList())
            {
                if (includeInactive || child.gameObject.active) Collect(child.gameObject, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToList())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnableCalled;

        /// <summary>
        /// This stub starts the routine even when the object is inactive, and it runs up to its
        /// first yield at once, unlike Unity, which refuses to start a coroutine on an inactive
        /// game object and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>
    /// The engine's side of the stand-in: the objects alive, the frames, the coroutines and the
    /// objects waiting to be destroyed. A host calls Frame() once per frame.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> all = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly Dictionary<Coroutine, float> waitUntil = new Dictionary<Coroutine, float>();

        /// <summary>Forgets every object and coroutine, for a new scene.</summary>
        public static void Reset()
        {
            foreach (GameObject go in all.ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            all.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            waitUntil.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Loading = false;
            Input.Clear();
            Resources.Clear();
            RenderTexture.active = null;
        }

        internal static void Register(GameObject go) { all.Add(go); }

        /// <summary>Marks an object as an asset (a prefab): never in the scene, its copies active.</summary>
        public static void MakeAsset(GameObject go) { go.asset = true; }

        /// <summary>The objects at the root of the scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> SceneRoots()
        {
            return all.Where(g => !g.destroyed && !g.asset && g.transform.parent == null).ToList();
        }

        internal static IEnumerable<T> Find<T>()
        {
            foreach (GameObject root in all.Where(g => !g.destroyed && !g.asset && g.transform.parent == null).ToList())
            {
                foreach (T c in root.GetComponentsInChildren<T>())
                {
                    if (c is Behaviour b && !b.enabled) continue;
                    yield return c;
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 || (n == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))) return m;
                }
            }
            return null;
        }

        private static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = FindMethod(b.GetType(), method, null);
            if (m != null && m.GetParameters().Length == 0)
            {
                try
                {
                    object result = m.Invoke(b, null);
                    if (result is IEnumerator routine) StartCoroutine(b, routine);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
        }

        private static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.gameObject != null && !b.gameObject.destroyed && b.isEnabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>While a host builds its scene nothing wakes; Load() then wakes it all.</summary>
        public static bool Loading { get; set; }

        internal static void ComponentAdded(Component c)
        {
            if (Loading) return;
            if (c is MonoBehaviour b && b.gameObject.activeInHierarchy) Wake(b);
        }

        private static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (Live(b) && !b.onEnableCalled)
            {
                b.onEnableCalled = true;
                Call(b, "OnEnable");
            }
        }

        private static void Sleep(MonoBehaviour b)
        {
            if (b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Call(b, "OnDisable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (Loading) return;
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            var behaviours = new List<MonoBehaviour>();
            CollectAll(go, behaviours);
            foreach (MonoBehaviour b in behaviours)
            {
                if (now)
                {
                    if (b.gameObject.activeInHierarchy) Wake(b);
                }
                else
                {
                    Sleep(b);
                    StopCoroutines(b);
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour b) || !b.gameObject.activeInHierarchy) return;
            if (b.isEnabled) Wake(b); else Sleep(b);
        }

        private static void CollectAll(GameObject go, List<MonoBehaviour> list)
        {
            list.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (Transform child in go.transform.children.ToList()) CollectAll(child.gameObject, list);
        }

        internal static Transform TransformOf(Object o)
        {
            if (o is GameObject g) return g.transform;
            if (o is Component c) return c.transform;
            return null;
        }

        internal static T Clone<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            if (original is GameObject || original is Component)
            {
                GameObject source = original is GameObject g ? g : ((Component)(object)original).gameObject;
                var map = new Dictionary<object, object>();
                GameObject copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                copy.active = source.asset || source.active;
                foreach (var pair in map)
                {
                    if (pair.Key is Component) RemapFields(pair.Value, map);
                }
                if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
                if (copy.activeInHierarchy) ActivationChanged(copy, false);
                if (original is GameObject) return (T)(object)copy;
                return (T)map[original];
            }
            var plain = (T)CloneObject(original);
            plain.name = original.name + "(Clone)";
            return plain;
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name);
            map[source] = copy;
            copy.active = source.active;
            foreach (Component c in source.components)
            {
                Component cc;
                if (c is Transform t)
                {
                    if (t is RectTransform) copy.AddComponent(typeof(RectTransform));
                    cc = copy.transform;
                    ((Transform)cc).CopyFrom(t);
                }
                else
                {
                    cc = (Component)CloneObject(c);
                    cc.gameObject = copy;
                    if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; mb.onEnableCalled = false; }
                    copy.components.Add(cc);
                }
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        private static object CloneObject(object o)
        {
            MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            object copy = memberwise.Invoke(o, null);
            foreach (FieldInfo f in AllFields(o.GetType()))
            {
                object v = f.GetValue(o);
                if (v is Material m && !(o is Renderer)) continue;
                if (v is Material mat) f.SetValue(copy, new Material(mat));
                else if (v is Array arr && !(v is string)) f.SetValue(copy, arr.Clone());
                else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(copy, Activator.CreateInstance(v.GetType(), list));
                }
                else if (v is UnityEngine.Events.UnityEventBase ev) f.SetValue(copy, ev.Copy());
            }
            return copy;
        }

        private static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly || f.FieldType.IsValueType == false) yield return f;
                }
            }
        }

        /// <summary>References that pointed inside the copied tree now point at the copies.</summary>
        private static void RemapFields(object copy, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in AllFields(copy.GetType()))
            {
                if (f.Name.Contains("<gameObject>")) continue;
                object v = f.GetValue(copy);
                if (v == null) continue;
                if (v is Object && map.TryGetValue(v, out object mapped)) f.SetValue(copy, mapped);
                else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
                {
                    for (int i = 0; i < arr.Length; i++)
                    {
                        object e = arr.GetValue(i);
                        if (e != null && map.TryGetValue(e, out object me)) arr.SetValue(me, i);
                    }
                }
                else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        object e = list[i];
                        if (e != null && map.TryGetValue(e, out object me)) list[i] = me;
                    }
                }
            }
        }

        internal static void DestroyLater(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var behaviours = new List<MonoBehaviour>();
                CollectAll(go, behaviours);
                foreach (MonoBehaviour b in behaviours.Where(Live)) Sleep(b);
                MarkDestroyed(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && Live(b)) { Sleep(b); StopCoroutines(b); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>()) StopCoroutines(b);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
            all.Remove(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co != null) { co.done = true; coroutines.Remove(co); }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner).ToList()) StopCoroutine(co);
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waitingFor;
            if (w == null) return !endOfFrame;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= waitUntil[co];
            if (w is Coroutine inner) return inner.done;
            if (w is AsyncOperation op) return op.isDone;
            if (w is CustomYieldInstruction custom) return !custom.keepWaiting;
            return true;
        }

        private static void Step(Coroutine co)
        {
            while (co.stack.Count > 0 && !co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                    co.stack.Clear();
                    break;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = y;
                if (y is WaitForSeconds ws) waitUntil[co] = Time.time + ws.seconds;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (Ready(co, endOfFrame))
                {
                    co.waitingFor = null;
                    Step(co);
                }
            }
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in all.Where(g => !g.destroyed && !g.asset && g.transform.parent == null).ToList())
            {
                if (root.active) CollectLive(root, list);
            }
            return list;
        }

        private static void CollectLive(GameObject go, List<MonoBehaviour> list)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>()) if (b.isEnabled) list.Add(b);
            foreach (Transform child in go.transform.children) if (child.gameObject.active) CollectLive(child.gameObject, list);
        }

        /// <summary>Wakes every active object that has not been woken yet, as a scene load does.</summary>
        public static void Load()
        {
            foreach (MonoBehaviour b in LiveBehaviours()) if (Live(b)) Wake(b);
        }

        /// <summary>One frame: Start, Update, coroutines, LateUpdate, end of frame, destruction.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour b in LiveBehaviours())
            {
                if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
            }
            foreach (MonoBehaviour b in LiveBehaviours()) if (b.started && Live(b)) Call(b, "Update");
            RunCoroutines(false);
            foreach (MonoBehaviour b in LiveBehaviours()) if (b.started && Live(b)) Call(b, "LateUpdate");
            RunCoroutines(true);
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Input.EndFrame();
            Time.frameCount++;
            Time.time += FrameTime;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        /// <summary>
        /// Always the fixed frame step of 0.02 seconds, unlike Unity, which gives the measured time
        /// the last frame took.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }

        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("Log " + message); }

        /// <summary>
        /// Written to the console with the same "Log" prefix as Debug.Log, so errors look like
        /// ordinary messages, unlike Unity, which records them as errors.
        /// </summary>
        public static void LogError(object message) { Console.WriteLine("Log " + message); }

        /// <summary>
        /// Printed the same way as a plain log line, unlike Unity, which records the exception as
        /// an error entry.
        /// </summary>
        public static void LogException(Exception e) { Console.WriteLine("Log " + e); }
    }

    public static class Application
    {
        public static string productName = "Stairs";

        public static string persistentDataPath
        {
            // Read from the STAIRS_DATA environment variable, or a "data" folder under the working
            // directory if it is unset, unlike Unity, which gives a fixed per-platform folder for
            // the application.
            get { return Environment.GetEnvironmentVariable("STAIRS_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "data"); }
        }

        /// <summary>
        /// Only prints the address to the console, unlike Unity, which opens it in the system's
        /// browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        /// <summary>
        /// Only prints "Quit" and keeps running, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() { Console.WriteLine("Quit"); }

        /// <summary>Runs the one browser call the scripts make, window.open of a string literal.</summary>
        public static void ExternalEval(string script)
        {
            // Only a window.open call with a single-quoted literal is picked out, its escapes
            // undone and passed to OpenURL; any other script is just printed, unlike Unity, which
            // hands the whole script to the hosting page to run.
            var match = System.Text.RegularExpressions.Regex.Match(script, @"window\.open\('((?:[^'\\]|\\.)*)'");
            if (match.Success)
            {
                OpenURL(System.Text.RegularExpressions.Regex.Unescape(match.Groups[1].Value));
            }
            else
            {
                Console.WriteLine("ExternalEval " + script);
            }
        }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        /// <summary>
        /// Width and height are fixed at 1920 by 1080, unlike Unity, which reports the real screen
        /// or window size.
        /// </summary>
        public static int width { get { return 1920; } }

        public static int height { get { return 1080; } }

        /// <summary>
        /// Fixed at 96, unlike Unity, which reports the device's own value, or 0 when it is
        /// unknown.
        /// </summary>
        public static float dpi { get { return 96; } }

        public static ScreenOrientation orientation { get; set; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>
    /// The Resources folder beside the program. Text assets are .json or .txt files, prefabs are
    /// placeholder files (each one an inactive object with a Renderer), images are .png or .jpg files.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object[]> loaded = new Dictionary<string, Object[]>();

        public static string Root
        {
            get { return Environment.GetEnvironmentVariable("STAIRS_RESOURCES") ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        private static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };

        internal static void Clear() { loaded.Clear(); }

        /// <summary>
        /// With no type given this stub looks only for a text asset and otherwise returns null,
        /// unlike Unity, which returns an asset of any type found at the path.
        /// </summary>
        public static Object Load(string path) { return Load(path, typeof(TextAsset)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type type)
        {
            string full = Path.Combine(Root, path);
            if (type == typeof(Texture2D) || type == typeof(Sprite))
            {
                string file = imageExtensions.Select(e => full + e).FirstOrDefault(File.Exists);
                if (file == null) return null;
                var texture = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(file) };
                texture.LoadImage(File.ReadAllBytes(file));
                if (type == typeof(Sprite)) return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                return texture;
            }
            // Any type other than Texture2D or Sprite falls through to this search, so asking for
            // a prefab or another asset type yields a TextAsset or null, unlike Unity, which loads
            // an asset of the requested type.
            foreach (string ext in new[] { ".json", ".txt", ".bytes" })
            {
                if (File.Exists(full + ext)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(full + ext) };
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            string key = typeof(T).Name + ":" + path;
            if (!loaded.TryGetValue(key, out Object[] objects))
            {
                var list = new List<Object>();
                if (Directory.Exists(dir))
                {
                    foreach (string file in Directory.GetFiles(dir).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal))
                    {
                        string name = Path.GetFileNameWithoutExtension(file);
                        bool image = imageExtensions.Contains(Path.GetExtension(file).ToLowerInvariant());
                        if (typeof(T) == typeof(GameObject) && !image)
                        {
                            // Each non-image file becomes a placeholder prefab: an object named
                            // after the file, holding only a MeshRenderer whose material bears the
                            // same name. Unity instead loads the prefab's real contents. The
                            // file's own contents are never read here.
                            var go = new GameObject(name);
                            go.AddComponent<MeshRenderer>().material = new Material(name);
                            Engine.MakeAsset(go);
                            list.Add(go);
                        }
                        else if (image && (typeof(T) == typeof(Sprite) || typeof(T) == typeof(Texture2D)))
                        {
                            var texture = new Texture2D(2, 2) { name = name };
                            texture.LoadImage(File.ReadAllBytes(file));
                            Object o = typeof(T) == typeof(Sprite) ? Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero) : texture;
                            o.name = name;
                            list.Add(o);
                        }
                    }
                }
                objects = list.ToArray();
                loaded[key] = objects;
            }
            return objects.Cast<T>().ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped in this stub, unlike Unity, whose RangeAttribute keeps them in
        /// readonly min and max fields. The Header, Tooltip and Space attributes below likewise
        /// discard their arguments, which Unity keeps in fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
