// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour and MonoBehaviour.
// A plain replacement written for this project's scripts, not the engine: objects live in one
// scene list, messages (Awake, OnEnable, Start, Update...) are found by name and sent as the
// engine would, and Instantiate clones a hierarchy by copying its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine's object model in one static scene. Each GameObject adds itself to
    /// Registry.objects and keeps its transform as components[0]. Changes to enabled or active
    /// state, and destroys, are turned into Awake, OnEnable, OnDisable and OnDestroy calls, which
    /// are found by name through reflection. A destroyed object stays referenced but compares equal
    /// to null. Instantiate first rebuilds the hierarchy, then copies fields through a map from
    /// original to copy, so references inside the clone point into the clone.
    /// </summary>
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string m_Name = "";
        internal bool destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && destroyed); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj, float t = 0f) { if (obj) Registry.ScheduleDestroy(obj, Time.time + t); }
        public static void DestroyImmediate(Object obj) { if (obj) Registry.DestroyNow(obj); }
        /// <summary>
        /// The body is empty here, so the call has no effect, while in Unity it keeps the object
        /// alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }

        public static T Instantiate<T>(T original) where T : Object { return (T)Registry.Clone(original, null, false, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Registry.Clone(original, parent, false, null); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Registry.Clone(original, parent, worldPositionStays, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Registry.Clone(original, null, true, Tuple.Create(position, rotation)); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Registry.Clone(original, parent, true, Tuple.Create(position, rotation)); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return Registry.FindObjects(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Registry.FindObjects(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type) { return Registry.FindObjects(type).ToArray(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_ActiveSelf = true;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Registry.objects.Add(this);
            // Every GameObject gets a RectTransform in this stub, while Unity gives a plain
            // Transform to objects that are not UI elements.
            var tr = new RectTransform();
            tr.m_GameObject = this;
            this.components.Add(tr);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted here, while Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (var t = transform; t != null; t = t.m_Parent)
                    if (!t.gameObject.m_ActiveSelf) return false;
                return true;
            }
        }
        public bool CompareTag(string t) { return m_Tag == t; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Registry.Refresh(transform);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            var c = (Component)Activator.CreateInstance(type);
            c.m_GameObject = this;
            Registry.FillSerialized(c, 0);
            components.Add(c);
            if (c is Behaviour b) b.Refresh();
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

        /// <summary>
        /// The options argument is ignored, so a message that no component receives is silently
        /// dropped here, while Unity logs an error for it under RequireReceiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToArray())
                Registry.Send(c, methodName, value, true);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.Trim('/').Split(new[] { '/' }, 2);
                var root = Registry.Live().FirstOrDefault(g => g.transform.m_Parent == null && g.name == parts[0] && g.activeInHierarchy);
                var t = root == null ? null : root.transform.Find(parts[1]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return Registry.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// An undefined tag simply finds nothing and gives null in this stub, whereas Unity throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Registry.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Registry.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public bool CompareTag(string t) { return m_GameObject.CompareTag(t); }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

        // As in the engine, the object itself is searched even when inactive; only its children are skipped.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var own = GetComponent<T>();
            return own != null ? own : GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            list.AddRange(t.gameObject.components.OfType<T>());
            foreach (var child in t.m_Children.ToArray()) Collect(child, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.m_Parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            m_GameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        internal bool awoken, started, enabledSent;

        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled == value) return; m_Enabled = value; Refresh(); }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && !destroyed && gameObject.activeInHierarchy; } }

        // Sends Awake on first activation and OnEnable/OnDisable when the enabled-and-active state changes.
        internal void Refresh()
        {
            if (destroyed) return;
            bool active = gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Registry.Send(this, "Awake", null, false);
                if (destroyed) return;
                active = gameObject.activeInHierarchy;
            }
            bool want = active && m_Enabled;
            if (want == enabledSent) return;
            enabledSent = want;
            if (!want && this is MonoBehaviour mb && !gameObject.activeInHierarchy) mb.StopAllCoroutines();
            Registry.Send(this, want ? "OnEnable" : "OnDisable", null, false);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            coroutines.Add(co);
            Scheduler.Advance(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Registry.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
            var co = StartCoroutine(routine);
            if (co != null) co.methodName = methodName;
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in coroutines.Where(c => c.routine == routine).ToArray()) c.Stop(); }
        public void StopCoroutine(string methodName) { foreach (var c in coroutines.Where(c => c.methodName == methodName).ToArray()) c.Stop(); }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) c.Stop(); }

        /// <summary>
        /// The delayed call runs as a coroutine here, so StopAllCoroutines or StopCoroutine cancels
        /// it, while Unity's StopAllCoroutines leaves pending Invoke calls alone.
        /// </summary>
        public void Invoke(string methodName, float time) { StartCoroutine(InvokeLater(methodName, time)); }
        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Registry.Send(this, methodName, null, false);
        }
    }

    // The one scene: every live GameObject, the destroy queue, message dispatch and cloning.
    internal static class Registry
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToArray(); }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            // Asking for Object returns only GameObjects here, while Unity's
            // FindObjectsOfType(typeof(Object)) also returns the components in the scene.
            if (type == typeof(GameObject) || type == typeof(Object))
                return Live().Where(g => g.activeInHierarchy).Cast<Object>();
            return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).Cast<Object>();
        }

        internal static IEnumerable<Behaviour> Behaviours()
        {
            return Live().SelectMany(g => g.components.OfType<Behaviour>()).ToArray();
        }

        internal static void Clear()
        {
            foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.m_Parent == null) DestroyNow(g);
            objects.Clear();
            pendingDestroy.Clear();
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            methods[key] = m;
            return m;
        }

        // Calls a message on a script the way the engine does: a missing method is no error, and an
        // exception is logged without stopping the frame.
        internal static void Send(Component c, string name, object arg, bool hasArg)
        {
            if (!(c is MonoBehaviour)) return;
            var m = FindMethod(c.GetType(), name);
            if (m == null) return;
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine && (name == "Start" || hasArg)) ((MonoBehaviour)c).StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
        }

        internal static void Refresh(Transform root)
        {
            foreach (var b in root.GetComponentsInChildren<Behaviour>(true)) b.Refresh();
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            if (!pendingDestroy.Any(p => ReferenceEquals(p.Key, obj))) pendingDestroy.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void ProcessDestroyQueue()
        {
            var due = pendingDestroy.Where(p => p.Value <= Time.time).ToList();
            pendingDestroy.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Transform tr) obj = tr.gameObject;
            if (obj is GameObject go)
            {
                var all = go.transform.GetComponentsInChildren<Component>(true);
                foreach (var b in all.OfType<Behaviour>())
                {
                    if (b.enabledSent) { b.enabledSent = false; if (b is MonoBehaviour mb) mb.StopAllCoroutines(); Send(b, "OnDisable", null, false); }
                }
                foreach (var b in all.OfType<Behaviour>()) if (b.awoken) Send(b, "OnDestroy", null, false);
                foreach (var t in go.transform.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                }
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.enabledSent) { b.enabledSent = false; if (b is MonoBehaviour mb) mb.StopAllCoroutines(); Send(b, "OnDisable", null, false); }
                    if (b.awoken) Send(b, "OnDestroy", null, false);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---- Instantiate

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Tuple<Vector3, Quaternion> place)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is GameObject g ? g : original is Component c ? c.gameObject : null;
            if (source == null) return CloneAsset(original);
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.m_ActiveSelf = false;
            var t = copy.transform;
            if (parent != null) t.SetParent(parent, worldPositionStays && place == null);
            if (place != null) { t.position = place.Item1; t.rotation = place.Item2; }
            foreach (var pair in map.ToArray())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            Refresh(t);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            var st = (RectTransform)src.transform; var dt = (RectTransform)go.transform;
            map[st] = dt;
            if (parent != null) { dt.m_Parent = parent; parent.m_Children.Add(dt); }
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            dt.sizeDelta = st.sizeDelta; dt.offsetMin = st.offsetMin; dt.offsetMax = st.offsetMax; dt.anchoredPosition = st.anchoredPosition;
            foreach (var comp in src.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(comp.GetType());
                nc.m_GameObject = go;
                go.components.Add(nc);
                map[comp] = nc;
            }
            foreach (var child in src.transform.m_Children) CloneTree(child.gameObject, dt, map);
            return go;
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType());
            CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && !IsEngineType(t)) continue;
                    if (!IsEngineType(t) && !Serialized(f)) continue;
                    if (t == typeof(Behaviour) && f.Name != "m_Enabled") continue;
                    if (t == typeof(MonoBehaviour)) continue;
                    f.SetValue(to, CloneValue(f.GetValue(from), map, IsEngineType(t)));
                }
            }
        }

        // As the engine's serializer does, a script's serialized fields are never null: strings are
        // empty, arrays and lists empty, and serializable classes default instances.
        internal static void FillSerialized(object obj, int depth)
        {
            if (depth > 7) return;
            for (var t = obj.GetType(); t != null && !IsEngineType(t) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f) || f.IsInitOnly || f.GetValue(obj) != null) continue;
                    var ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(obj, "");
                    else if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType) f.SetValue(obj, Activator.CreateInstance(ft));
                    else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && ft.GetCustomAttribute<SerializableAttribute>() != null && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        var value = Activator.CreateInstance(ft);
                        FillSerialized(value, depth + 1);
                        f.SetValue(obj, value);
                    }
                }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            var ft = f.FieldType;
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>)) return false;
            return !typeof(Delegate).IsAssignableFrom(ft);
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, bool engine)
        {
            if (value == null) return null;
            if (value is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            var type = value.GetType();
            if (type.IsValueType || value is string || value is Delegate || value is Type) return value;
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CloneValue(arr.GetValue(i), map, engine), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CloneValue(item, map, engine));
                return copy;
            }
            if (value is IDictionary dict)
            {
                var copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in dict) copy[e.Key] = CloneValue(e.Value, map, engine);
                return copy;
            }
            if (type.IsSerializable || type.GetCustomAttribute<SerializableAttribute>() != null)
            {
                var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CloneValue(f.GetValue(value), map, engine));
                return copy;
            }
            return engine ? value : null;
        }
    }
}
