// Stand-in for the Unity engine (UnityEngine): the object model with its fake null, the messages
// (Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnDisable, OnDestroy), coroutines,
// Invoke, scene loading, Time, Input, Application, Screen, Camera, Resources and Debug, as the game's
// scripts call them. It draws and plays nothing; the host (example/) builds the scenes and pumps the frames.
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
        internal bool dontDestroy;
        string objName = "";
        internal static int nextId;
        internal int id = ++nextId;

        public virtual string name { get { return objName; } set { objName = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return id; }
        /// <summary>
        /// Gives the short type name, as in "Player (GameObject)"; Unity's ToString uses the full
        /// type name with its namespace.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object o) { Engine.Destroy(o, 0); }
        public static void Destroy(Object o, float t) { Engine.Destroy(o, t); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, position, rotation, null);
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, null, null, parent); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, position, rotation, null);
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        /// <summary>
        /// Only components are searched, so FindObjectsOfType&lt;GameObject&gt;() gives an empty
        /// array here, where Unity returns the active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.ActiveObjects().SelectMany(g => g.components).OfType<T>().ToArray();
        }
        public static Object FindObjectOfType(Type type)
        {
            return Engine.ActiveObjects().SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            bool rect = types.Contains(typeof(RectTransform));
            Transform t = rect ? new RectTransform() : new Transform();
            t.gameObjectRef = this;
            components.Add(t);
            Engine.Register(this);
            foreach (Type type in types)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool CompareTag(string t) { return tag == t; }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            Engine.version++;
            bool now = activeInHierarchy;
            if (!was && now) Engine.Activate(this);
            else if (was && !now) Engine.Deactivate(this);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            components.Add(c);
            if (activeInHierarchy && !Engine.building) Engine.Wake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (GameObject g in transform.Hierarchy().Select(t => t.gameObject))
                if (includeInactive || g.activeInHierarchy) list.AddRange(g.GetComponents<T>());
            return list.ToArray();
        }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        /// <summary>
        /// Scripts are called even when the GameObject is inactive; Unity does not send messages to
        /// inactive objects.
        /// </summary>
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) received |= Engine.Call(c, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in Engine.ActiveObjects().Where(g => g.transform.parent == null && g.name == parts[0]))
                {
                    Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.ActiveObjects().FirstOrDefault(g => g.name == name);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// Any tag gives null when no active object has it; Unity throws a UnityException for a tag
        /// that is not defined in the project's tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.ActiveObjects().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.ActiveObjects().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transform; } }
        public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
        public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }
        public bool CompareTag(string t) { return gameObjectRef.tag == t; }
        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }
        public Component GetComponent(string type) { return gameObjectRef.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObjectRef.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string method) { gameObjectRef.SendMessage(method); }
        public void SendMessage(string method, object value) { gameObjectRef.SendMessage(method, value); }
        public void SendMessage(string method, object value, SendMessageOptions options) { gameObjectRef.SendMessage(method, value, options); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (gameObjectRef != null && gameObjectRef.activeInHierarchy && !destroyed)
                {
                    if (value) Engine.Wake(this); else Engine.Call(this, "OnDisable", null);
                }
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && gameObjectRef.activeInHierarchy; } }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal float resumeAt;
        internal bool done;
        internal string methodName;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value);
            IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Engine.StartCoroutine(this, e, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.stack.Contains(routine)); }
        public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1 }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, first = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == (object)this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal float progressValue;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : progressValue; } }
    }

    // The engine's frame loop, object registry and scene loader; the host (example/) drives it.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static bool building;
        static string pendingScene;
        static float fixedAccumulator;

        /// <summary>
        /// Each Step advances every clock by exactly this, whatever real time passed; Unity's frame
        /// time follows the real frame rate.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        // The scene table: for each scene name, the code that builds its objects (set by the host).
        public static Func<string, bool> SceneBuilder = name => false;
        // The scene names in build order, for Application.LoadLevel(int).
        public static List<string> SceneOrder = new List<string>();
        public static bool QuitRequested;
        public static Action<string> Output = Console.WriteLine;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate, first;
            public int count;
        }

        internal static void Register(GameObject g) { objects.Add(g); version++; }
        // The active objects, kept until something is created, destroyed, switched or moved in the hierarchy.
        internal static int version;
        static int activeVersion = -1;
        static GameObject[] activeCache;
        internal static GameObject[] ActiveObjects()
        {
            if (activeVersion != version) { activeCache = objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray(); activeVersion = version; }
            return activeCache;
        }
        public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed); }

        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            var key = (type, name, arg != null);
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).ToList();
                m = arg == null ? ms.FirstOrDefault() : ms.FirstOrDefault(x => x.GetParameters().Length == 1) ?? ms.FirstOrDefault();
            }
            methodCache[key] = m;
            return m;
        }

        // Calls a message on a component; true if it had the method.
        internal static bool Call(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, arg);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try
            {
                object r = m.Invoke(c, args);
                if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        // Awake and OnEnable for a component that has just become live.
        internal static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.destroyed) return;
            if (!started.Contains(mb) && !pendingStart.Contains(mb))
            {
                Call(c, "Awake", null);
                pendingStart.Add(mb);
            }
            if (mb.enabled && !c.destroyed) Call(c, "OnEnable", null);
        }

        internal static void Activate(GameObject g)
        {
            if (building) return;
            foreach (Transform t in g.transform.Hierarchy().ToArray())
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components.ToArray()) Wake(c);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Transform t in g.transform.Hierarchy().ToArray())
                if (t.gameObject.activeSelfFlag || t.gameObject == g)
                    foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
                    {
                        StopCoroutines(mb, c => true);
                        if (mb.enabled && (started.Contains(mb) || pendingStart.Contains(mb))) Call(mb, "OnDisable", null);
                    }
        }

        // Builds a scene or an instantiated object silently, then wakes it as Unity does after loading.
        public static void Build(Action build)
        {
            int first = objects.Count;
            building = true;
            try { build(); } finally { building = false; }
            WakeNew(objects.Skip(first).ToArray());
        }

        // Wakes what was built silently; one already woken by an earlier Awake or OnEnable is left alone.
        static void WakeNew(GameObject[] built)
        {
            foreach (GameObject g in built)
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && !started.Contains(mb) && !pendingStart.Contains(mb)) Wake(mb);
                    }
        }

        internal static void Destroy(Object o, float delay)
        {
            if ((object)o == null) return;
            pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            version++;
            GameObject g = o as GameObject;
            if (g != null)
            {
                foreach (Transform t in g.transform.Hierarchy().Reverse().ToArray())
                {
                    GameObject x = t.gameObject;
                    bool live = x.activeInHierarchy;
                    foreach (Component c in x.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null)
                        {
                            StopCoroutines(mb, k => true);
                            if (live && mb.enabled) Call(mb, "OnDisable", null);
                            if (started.Contains(mb) || pendingStart.Contains(mb)) Call(mb, "OnDestroy", null);
                            pendingStart.Remove(mb); started.Remove(mb);
                        }
                        c.destroyed = true;
                    }
                    x.destroyed = true;
                }
                if (g.transform.parentRef != null) g.transform.parentRef.children.Remove(g.transform);
                objects.RemoveAll(x => x.destroyed);
                return;
            }
            Component comp = o as Component;
            if (comp != null)
            {
                if (comp is Transform) { DestroyNow(comp.gameObject); return; }
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null)
                {
                    StopCoroutines(mb, k => true);
                    if (comp.gameObject.activeInHierarchy && mb.enabled) Call(mb, "OnDisable", null);
                    // OnDestroy goes to this script even if its object was never active; Unity
                    // calls OnDestroy only on scripts whose GameObject has been active.
                    Call(mb, "OnDestroy", null);
                    pendingStart.Remove(mb); started.Remove(mb);
                }
                comp.destroyed = true;
                comp.gameObject.components.Remove(comp);
                return;
            }
            o.destroyed = true;
        }

        // Instantiate: copies the object with its children and components; references inside the copy
        // are pointed at the copy, as Unity does.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = null;
            int first = objects.Count;
            building = true;
            try
            {
                copy = CloneObject(source, map);
                foreach (var pair in map.ToArray())
                    if (pair.Value is Component) Remap((Component)pair.Value, map);
                copy.name = source.name + "(Clone)";
                copy.dontDestroy = false;
                Transform t = copy.transform;
                if (parent != null) t.SetParent(parent, false);
                else if (t.parentRef != null) { t.parentRef.children.Remove(t); t.parentRef = null; }
                if (position.HasValue) t.position = position.Value;
                if (rotation.HasValue) t.rotation = rotation.Value;
                if (parent == null && !position.HasValue) { t.localPosition = source.transform.position; t.localRotation = source.transform.rotation; }
            }
            finally { building = false; version++; }
            if (copy.activeInHierarchy) WakeNew(objects.Skip(first).ToArray());
            return original is GameObject ? (Object)copy : (Object)map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(source.name);
            map[source] = g;
            g.tag = source.tag; g.layer = source.layer; g.activeSelfFlag = source.activeSelfFlag;
            g.components.Clear();
            foreach (Component c in source.components)
            {
                Component k = (Component)CloneMemberwise(c);
                if (k is MonoBehaviour) ResetUnserialized(k);
                k.gameObjectRef = g;
                g.components.Add(k);
                map[c] = k;
            }
            Transform st = source.transform, t = g.transform;
            t.children = new List<Transform>();
            foreach (Transform child in st.children)
            {
                GameObject cg = CloneObject(child.gameObject, map);
                cg.transform.parentRef = t;
                t.children.Add(cg.transform);
            }
            return g;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object CloneMemberwise(object o)
        {
            object k = memberwise.Invoke(o, null);
            ((Object)k).destroyed = false;
            ((Object)k).id = ++Object.nextId;
            return k;
        }

        // Unity's Instantiate copies the fields it serializes (public or [SerializeField], of a type it
        // can serialize); every other field of a script starts as in a new instance of it.
        static void ResetUnserialized(Component k)
        {
            object fresh = null;
            for (Type type = k.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized && Serializable(f.FieldType)))
                        f.SetValue(k, f.GetValue(fresh ?? (fresh = Activator.CreateInstance(k.GetType(), true))));
        }
        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t));
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type type = c.GetType(); type != typeof(Component) && type != null; type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "children" || f.Name == "parentRef") continue;
                    object v = f.GetValue(c);
                    if (v == null) continue;
                    object mapped;
                    if (v is Object && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
                    else if (v is Array && !(v is string))
                    {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++)
                        {
                            object e = a.GetValue(i);
                            if (e != null && map.TryGetValue(e, out mapped)) a.SetValue(mapped, i);
                        }
                        f.SetValue(c, a);
                    }
                    else if (v is IList && v.GetType().IsGenericType && f.FieldType.IsGenericType)
                    {
                        IList list = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in (IList)v) list.Add(e != null && map.TryGetValue(e, out mapped) ? mapped : e);
                        f.SetValue(c, list);
                    }
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            // As in Unity: an inactive object cannot start a coroutine (the body never runs).
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, methodName = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        // Runs a coroutine to its next yield and notes what it waits on.
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
                IEnumerator e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.done = true; coroutines.Remove(co); return; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.waitingOn = y;
                if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
        }

        static void ResumeCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) continue;
                if (ready(co)) Advance(co);
            }
        }

        static bool ReadyAfterUpdate(Coroutine co)
        {
            object w = co.waitingOn;
            if (w == null || w is int || w is float || w is bool || w is string) return true;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt - 1e-4f;
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return false;
        }

        static void RunStarts()
        {
            pendingStart.RemoveAll(mb => mb.destroyed);
            List<MonoBehaviour> ready;
            while ((ready = pendingStart.Where(mb => mb.enabled && mb.gameObject.activeInHierarchy).ToList()).Count > 0)
                foreach (MonoBehaviour mb in ready)
                {
                    pendingStart.Remove(mb);
                    if (mb.destroyed || started.Contains(mb)) continue;
                    started.Add(mb);
                    Call(mb, "Start", null);
                }
        }

        // The message to every started, enabled script of the active objects; one switched off meanwhile is skipped.
        static void Broadcast(string message)
        {
            var live = ActiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(mb => mb.enabled && started.Contains(mb)).ToArray();
            foreach (MonoBehaviour mb in live)
                if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, message, null);
        }

        // One frame: fixed steps, Update, Invoke, coroutines, LateUpdate, OnGUI, end of frame, destroys, scene loads.
        public static void Step()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time.realtimeSinceStartup += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.elapsed += Time.deltaTime;
            Time.time = (float)Time.elapsed;
            Time.timeSinceLevelLoad += Time.deltaTime;
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            // The number of fixed steps per frame has no cap here, so a large Time.timeScale runs
            // that many FixedUpdates in one frame; Unity limits the catch-up with
            // Time.maximumDeltaTime.
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                // As in Unity, Time.deltaTime reads the fixed step inside FixedUpdate.
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                ResumeCoroutines(c => c.waitingOn is WaitForFixedUpdate);
                RunStarts();
                Time.deltaTime = frameDelta;
            }
            Input.BeginFrame();
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            ResumeCoroutines(ReadyAfterUpdate);
            AdvanceAsyncLoads();
            RunStarts();
            Broadcast("LateUpdate");
            GUI.BeginFrame();
            Broadcast("OnGUI");
            ResumeCoroutines(c => c.waitingOn is WaitForEndOfFrame);
            RunDestroys();
            LoadPendingScene();
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time + 1e-4f < i.due) continue;
                if (i.rate > 0) i.due = i.first + ++i.count * i.rate; else invokes.Remove(i);
                if (!i.owner.gameObject.activeInHierarchy && i.rate > 0) continue;
                if (!Call(i.owner, i.method, null)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        static void RunDestroys()
        {
            foreach (var p in pendingDestroy.ToArray())
                if (p.Value <= Time.time + 1e-4f) { pendingDestroy.Remove(p); DestroyNow(p.Key); }
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        internal static AsyncOperation RequestSceneAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            asyncLoads.Add(op);
            return op;
        }

        static void AdvanceAsyncLoads()
        {
            foreach (AsyncOperation op in asyncLoads.ToArray())
            {
                // Progress rises by a fixed 0.1 each frame up to 0.9, so every load takes the same
                // number of frames whatever the scene; Unity's progress follows the real loading
                // work.
                op.progressValue = Math.Min(0.9f, op.progressValue + 0.1f);
                if (op.progressValue >= 0.9f && op.allowSceneActivation) { asyncLoads.Remove(op); pendingScene = op.scene; finishing.Add(op); }
            }
        }

        static void LoadPendingScene()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            LoadScene(name);
        }

        // Destroys everything but DontDestroyOnLoad objects, then builds the named scene.
        public static void LoadScene(string name)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.transform.parent == null && !g.dontDestroy) DestroyNow(g);
            pendingDestroy.RemoveAll(p => p.Key.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            Application.loadedLevelName = name;
            Application.loadedLevel = SceneOrder.IndexOf(name);
            Time.timeSinceLevelLoad = 0;
            Output("scene " + name);
            Build(() => SceneBuilder(name));
            foreach (AsyncOperation op in finishing) op.isDone = true;
            finishing.Clear();
        }

        // Async loads whose scene is the one requested: done once it has loaded.
        static readonly List<AsyncOperation> finishing = new List<AsyncOperation>();

        // Clears all state: for a fresh start of the game in the same process (tests).
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); pendingStart.Clear(); started.Clear();
            pendingDestroy.Clear(); asyncLoads.Clear(); finishing.Clear();
            pendingScene = null; fixedAccumulator = 0; QuitRequested = false; version++;
            Time.Reset(); Input.Reset(); Physics2D.Reset();
            Application.loadedLevelName = ""; Application.loadedLevel = -1;
        }
    }

    public static class Time
    {
        public static float deltaTime, time, unscaledDeltaTime, realtimeSinceStartup, timeSinceLevelLoad;
        internal static double elapsed;     // Time.time, summed without the float's drift
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;
        /// <summary>
        /// fixedTime is the frame's time here, also inside FixedUpdate, and Time.time does not
        /// switch to the fixed step's time there; in Unity fixedTime is the time of the latest
        /// fixed step, and Time.time reads it during FixedUpdate.
        /// </summary>
        public static float fixedTime { get { return time; } }
        internal static void Reset()
        {
            deltaTime = time = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0; elapsed = 0;
            timeScale = 1; fixedDeltaTime = 0.02f; frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
        public static void Log(object message, Object context) { Log(message); }
        /// <summary>
        /// Errors go to the same output as plain logs, with no mark of their severity; Unity
        /// records them as errors.
        /// </summary>
        public static void LogError(object message) { Log(message); }
        public static void LogException(Exception e) { Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        /// <summary>
        /// Draws nothing; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawLine(Vector3 a, Vector3 b) { }
    }

    public static class Random
    {
        /// <summary>
        /// System.Random draws a different sequence from Unity's generator, so a seed set through
        /// InitState does not repeat Unity's numbers.
        /// </summary>
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int seed { set { InitState(value); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max is never returned; Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int RandomRange(int min, int max) { return Range(min, max); }
        public static float RandomRange(float min, float max) { return Range(min, max); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor, LinuxPlayer }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
        Hungarian = Hugarian
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static int loadedLevel = -1;
        /// <summary>
        /// These are fixed values; Unity reports the device's language, a writable folder per
        /// platform and the platform actually running.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string persistentDataPath = "save";
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        public static void LoadLevel(int index) { Engine.RequestScene(Engine.SceneOrder[index]); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestSceneAsync(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestSceneAsync(Engine.SceneOrder[index]); }
        /// <summary>
        /// Only prints the address; Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Output("url " + url); }
        /// <summary>
        /// Only sets QuitRequested for the host to stop on; Unity closes the application.
        /// </summary>
        public static void Quit() { Engine.Output("quit"); Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size; Unity reports the current screen or window size in pixels.
        /// </summary>
        public static int width = 1280, height = 720;
    }


    public class TextAsset : Object
    {
        public string text { get; internal set; }
        /// <summary>
        /// Re-encodes text as UTF-8, so bytes in the file that were not valid UTF-8 are not kept;
        /// Unity returns the file's raw bytes.
        /// </summary>
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
    }

    public static class Resources
    {
        // Unity's Resources folder: the files copied beside the game's assembly under Resources/.
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>
        /// Only text files are found, each as a TextAsset; Unity also loads sprites, prefabs and
        /// other assets from Resources.
        /// </summary>
        public static Object Load(string path)
        {
            foreach (string ext in new[] { ".csv", ".txt", ".bytes", ".json", "" })
            {
                string file = Path.Combine(Folder, path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
        /// <summary>
        /// The type argument is ignored, and whatever file matches the path comes back as a
        /// TextAsset; Unity returns only an asset of the asked type.
        /// </summary>
        public static Object Load(string path, Type type) { return Load(path); }
    }
}

namespace UnityEngine.SceneManagement
{
    // Imported by the scripts; they load scenes through Application.
    public struct Scene { public string name; }
}

namespace UnityEngine.SocialPlatforms
{
    // Imported by the scripts and not used.
    public interface ILocalUser { }
}

namespace UnityEngine
{
    // Inspector attributes: they only mark fields.
    public class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    public class SerializeField : Attribute { }
}
