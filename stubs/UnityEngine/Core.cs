// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum HideFlags { DontSave = 52 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() { return id; }
        public override string ToString() { return string.Format("{0} ({1})", name, GetType().FullName); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return id; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        /// <summary>
        /// The delay t is ignored here: the object joins the same pending list as Destroy(obj),
        /// unlike Unity, which destroys it only after t seconds.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (!Engine.pendingDestroy.Contains(obj)) Engine.pendingDestroy.Add(obj);
        }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!go) return;
            Transform root = go.transform;
            while (root.parent != null) root = root.parent;
            Engine.SetScene(root.gameObject, SceneManager.dontDestroy);
        }

        public static Object Instantiate(Object original, Transform parent) { return Engine.Instantiate(original, parent); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal bool awoken, enableCalled, started;

        public bool CompareTag(string value) { return gameObject.CompareTag(value); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        internal bool IsEnabled { get { return !(this is Behaviour b) || b.enabled; } }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public virtual bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (!gameObject || !gameObject.activeInHierarchy || !awoken) return;
                if (value) Engine.Enable(this); else Engine.Disable(this);
            }
        }
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the the game object '{0}' is inactive!", name));
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            coroutines.Remove(routine);
        }
        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            // The asset is named after its type here, while Unity leaves the name of a new
            // ScriptableObject empty.
            asset.name = typeof(T).Name;
            Engine.Send(asset, "Awake");
            Engine.Send(asset, "OnEnable");
            return asset;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        object waiting;
        float resumeAt;
        internal bool done;
        internal int steppedFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal bool Ready()
        {
            if (waiting is WaitForSeconds) return Time.time >= resumeAt;
            if (waiting is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= resumeAt;
            if (waiting is Coroutine other) return other.done;
            // A yielded IEnumerator, like any other unknown value, only waits one frame here,
            // while Unity runs a yielded IEnumerator as a nested coroutine and resumes when it
            // ends.
            return true;
        }

        internal void Step()
        {
            steppedFrame = Time.frameCount;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e, owner); more = false; }
            if (!more) { done = true; owner.coroutines.Remove(this); return; }
            waiting = routine.Current;
            if (waiting is WaitForSeconds w) resumeAt = Time.time + w.seconds;
            else if (waiting is WaitForSecondsRealtime r) resumeAt = Time.realtimeSinceStartup + r.seconds;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Scene.Data sceneData;
        bool _activeSelf = true;

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is taken as a tag here, while Unity throws when the tag is not defined in the
        /// tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get { return _activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            transform = (Transform)Engine.Create(this, rect ? typeof(RectTransform) : typeof(Transform));
            Engine.Register(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool before = activeInHierarchy;
            _activeSelf = value;
            Engine.HierarchyChanged(this, before);
        }

        public bool CompareTag(string value) { return tag == value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = Engine.Create(this, type);
            if (Engine.Awake) Engine.ActivateComponents(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T && c); }
        public T[] GetComponents<T>() { return components.Where(c => c is T && c).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(transform, found, includeInactive, true);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, List<T> found, bool includeInactive, bool root)
        {
            if (!root && !includeInactive && !t.gameObject.activeSelf) return;
            foreach (Component c in t.gameObject.components)
                if (c is T match && c) found.Add(match);
            foreach (Transform child in t.children.ToList()) Collect(child, found, includeInactive, false);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToList())
                if (c) received |= Engine.Send(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
        }
    }

    /// <summary>What the engine keeps of every object: the frame loop, messages, activation,
    /// destruction and Instantiate's copy.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static Scene.Data building;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>False while a scene is being built: objects wait for their messages.</summary>
        internal static bool Awake { get { return building == null; } }

        internal static List<T> FindAll<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in all.ToList())
                foreach (Component c in go.components)
                    if (c is T t && c) found.Add(t);
            return found;
        }

        internal static void Register(GameObject go)
        {
            all.Add(go);
            go.sceneData = building ?? SceneManager.active;
        }

        internal static Component Create(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            return c;
        }

        internal static void SetScene(GameObject go, Scene.Data scene)
        {
            go.sceneData = scene;
            foreach (Transform child in go.transform.children) SetScene(child.gameObject, scene);
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(Object) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= args && !x.IsGenericMethod);
            methods[(type, name, args)] = m;
            return m;
        }

        /// <summary>Calls a message by name on one object; an exception is logged and the frame goes on.</summary>
        internal static bool Send(Object target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name, arg == null ? 0 : 1);
            if (m == null) m = arg == null ? Find(target.GetType(), name, 1) : null;
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException, target); }
            catch (ArgumentException e) { Debug.LogException(e, target); }
            return true;
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Subtree(child.gameObject)) yield return g;
        }

        /// <summary>Awake, then OnEnable, for each component of one object that is active in the hierarchy.</summary>
        internal static void ActivateComponents(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!go.activeInHierarchy) return;
                if (!c || c.awoken) { if (c && !c.enableCalled && c.IsEnabled) Enable(c); continue; }
                c.awoken = true;
                Send(c, "Awake");
                if (go.activeInHierarchy && c && c.IsEnabled && !c.enableCalled) Enable(c);
            }
        }

        internal static void Enable(Component c)
        {
            c.enableCalled = true;
            Send(c, "OnEnable");
        }

        internal static void Disable(Component c)
        {
            if (!c.enableCalled) return;
            c.enableCalled = false;
            Send(c, "OnDisable");
        }

        /// <summary>Sends the activation or deactivation messages after a SetActive or SetParent.</summary>
        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (wasActive == now || !Awake) return;
            foreach (GameObject g in Subtree(go).ToList())
            {
                if (now)
                {
                    if (g.activeInHierarchy) ActivateComponents(g);
                }
                else
                {
                    foreach (Component c in g.components.ToList())
                    {
                        Disable(c);
                        if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c, go.activeInHierarchy);
                go.transform.SetParentQuiet(null);
                go.destroyed = true;
                all.Remove(go);
            }
            else if (obj is Component comp)
            {
                // Destroying a Transform destroys its whole GameObject here, while Unity refuses
                // to destroy a Transform and logs an error.
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (active) Disable(c);
            if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        /// <summary>Sends one per-frame message to every active, enabled, started component in the order made.</summary>
        internal static void Broadcast(string message)
        {
            foreach (GameObject go in all.ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                    if (c && c.started && c.IsEnabled && go.activeInHierarchy) Send(c, message);
            }
        }

        internal static void RunStarts()
        {
            foreach (GameObject go in all.ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                {
                    if (!c || c.started || !c.awoken || !c.IsEnabled || !go.activeInHierarchy) continue;
                    c.started = true;
                    Send(c, "Start");
                }
            }
        }

        internal static void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.steppedFrame != Time.frameCount && c.Ready()) c.Step();
            coroutines.RemoveAll(c => c.done);
        }

        internal static void ProcessDestroyed()
        {
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void Clear()
        {
            foreach (GameObject go in all) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            all.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            building = null;
        }

        // Instantiate: new objects and components (field initialisers run), then the serialised
        // fields copied with references into the copied hierarchy pointing at the copies.
        internal static Object Instantiate(Object original, Transform parent)
        {
            if (original is ScriptableObject so)
            {
                Object asset = (Object)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, asset, new Dictionary<Object, Object>());
                asset.name = so.name + "(Clone)";
                return asset;
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Scene.Data keep = building;
            building = building ?? new Scene.Data("(copying)");
            GameObject copy;
            try
            {
                copy = CopyObject(source, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            finally { building = keep; }
            copy.name = source.name + "(Clone)";
            SetScene(copy, parent != null ? parent.gameObject.sceneData : building ?? SceneManager.active);
            copy.transform.SetParentQuiet(parent);
            if (Awake && copy.activeInHierarchy)
                foreach (GameObject g in Subtree(copy).ToList())
                    if (g.activeInHierarchy) ActivateComponents(g);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.SetActive(source.activeSelf);
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform r) ((RectTransform)copy.transform).rect = r.rect;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = Create(copy, c.GetType());
            foreach (Transform child in source.transform.children)
                CopyObject(child.gameObject, map).transform.SetParentQuiet(copy.transform);
            return copy;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && Serializable(f.FieldType))
                        yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            // A null value stays null in the copy, while Unity's serialiser gives a null field of
            // a [Serializable] class type a new default instance.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string) return value;
            if (depth > 10) return null;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(CopyValue(array.GetValue(i), t.GetElementType(), map, depth + 1), i);
                return result;
            }
            if (value is IList list && t.IsGenericType)
            {
                IList result = (IList)Activator.CreateInstance(t);
                foreach (object item in list) result.Add(CopyValue(item, t.GetGenericArguments()[0], map, depth + 1));
                return result;
            }
            object copy = t.IsValueType ? value : (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t));
            if (t.IsValueType && t.Namespace == "UnityEngine") return value;
            CopyFields(value, copy, map, depth + 1);
            return copy;
        }
    }
}
