// Stand-in for the Unity player loop: scene loading, script messages, the frame (physics step,
// Update, coroutines, OnGUI, end-of-frame destroy), Instantiate and the player's taps.
// The example (and the tests) drive it through the public members below.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingLevel;
        static bool loading;

        /// <summary>Starts a fresh player: no scene, the given data folder and screen, a seeded Random.</summary>
        public static void Reset(string persistentDataPath, int seed)
        {
            Unload();
            pendingDestroy.Clear(); pendingLevel = null;
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
            Application.loadedLevelName = "";
            PlayerPrefs.Load();
            Random.InitState(seed);
            Time.timeScale = 1;
            Screen.SetResolution(1000, 600, false);
            Input.Clear();
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
        public static bool HasScene(string name) { return scenes.ContainsKey(name); }

        /// <summary>Destroys the current scene and builds the named one; its scripts wake at the end.</summary>
        public static void LoadScene(string name)
        {
            Unload();
            Application.loadedLevelName = name;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (GameObject g in objects.ToList()) Refresh(g);
        }

        /// <summary>Destroys every object of the current scene, sending OnDisable, and the controls it drew.</summary>
        static void Unload()
        {
            foreach (GameObject g in objects.ToList()) Remove(g);
            objects.Clear(); touching.Clear();
            GUI.Clear();
        }

        internal static void RequestLoad(string name)
        {
            if (HasScene(name)) pendingLevel = name;
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        public static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToList(); }
        public static IEnumerable<GameObject> All() { return objects.Where(g => !g.destroyed).ToList(); }

        static IEnumerable<MonoBehaviour> Scripts(GameObject g) { return g.components.OfType<MonoBehaviour>().Where(m => !m.destroyed).ToList(); }

        static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            return list;
        }

        /// <summary>Sends Awake, OnEnable and OnDisable to the scripts whose active state changed.</summary>
        internal static void Refresh(GameObject root)
        {
            if (loading) return;
            foreach (GameObject g in Hierarchy(root))
                foreach (MonoBehaviour m in Scripts(g))
                {
                    bool active = g.activeInHierarchy;
                    if (active && !m.live)
                    {
                        m.live = true;
                        if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
                        if (m.live) Send(m, "OnEnable");
                    }
                    else if (!active && m.live)
                    {
                        m.live = false;
                        m.coroutines.Clear();
                        Send(m, "OnDisable");
                    }
                }
        }

        static MethodInfo Message(Type type, string name, int args)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args);
            return messages[(type, name)] = found;
        }

        static void Send(Component c, string name, params object[] args)
        {
            MethodInfo m = Message(c.GetType(), name, args.Length);
            if (m != null) Call(c, m, args);
        }

        /// <summary>Runs a script method; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static object Call(object target, MethodInfo m, params object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
                return null;
            }
        }

        /// <summary>Advances a coroutine; false once it has ended.</summary>
        internal static bool Step(Coroutine c)
        {
            try { return c.routine.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
                return false;
            }
        }

        /// <summary>One frame: Start, physics, Update, coroutines, OnGUI, then destroyed objects leave.</summary>
        public static void Frame()
        {
            ForScripts(m => { if (!m.started) { m.started = true; Send(m, "Start"); } });
            Physics();
            ForScripts(m => { if (m.started) Send(m, "Update"); });
            ForScripts(m =>
            {
                foreach (Coroutine c in m.coroutines.ToList())
                {
                    // Only a WWW that is still loading holds a coroutine back here; any other
                    // yielded value resumes it on the next frame, whereas Unity waits out a
                    // WaitForSeconds.
                    if (c.routine.Current is WWW www && !www.isDone) continue;
                    if (!m.live || !m.coroutines.Contains(c)) continue;
                    if (!Step(c)) m.coroutines.Remove(c);
                }
            });
            GUI.BeginFrame();
            // OnGUI runs once per frame here; Unity calls it several times a frame, once for each
            // GUI event such as layout, repaint and input.
            ForScripts(m => { GUILayout.Begin(); Send(m, "OnGUI"); });
            GUI.EndFrame();
            Input.Clear();
            foreach (Object o in pendingDestroy.ToList())
            {
                if (o is GameObject g) Remove(g);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            pendingDestroy.Clear();
            if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
        }

        static void ForScripts(Action<MonoBehaviour> action)
        {
            foreach (GameObject g in objects.ToList())
                foreach (MonoBehaviour m in Scripts(g))
                    if (m.live && !m.destroyed) action(m);
        }

        static void Physics()
        {
            foreach (Rigidbody r in Live().SelectMany(g => g.components).OfType<Rigidbody>().ToList())
                r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
            List<Collider> colliders = Live().SelectMany(g => g.components).OfType<Collider>().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Unity also needs a Rigidbody on one of the two before it sends trigger
                    // messages; this check does not, and it treats every collider as a sphere,
                    // ignoring scale, with radius 0.5 for any that is not a SphereCollider.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
                    float reach = a.Radius + b.Radius;
                    if ((a.transform.position - b.transform.position).sqrMagnitude > reach * reach) continue;
                    now.Add((a, b));
                    // Only OnTriggerEnter is sent; Unity also sends OnTriggerStay and
                    // OnTriggerExit.
                    if (touching.Contains((a, b))) continue;
                    foreach (MonoBehaviour m in Scripts(a.gameObject)) if (m.live) Send(m, "OnTriggerEnter", b);
                    foreach (MonoBehaviour m in Scripts(b.gameObject)) if (m.live) Send(m, "OnTriggerEnter", a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void Remove(GameObject root)
        {
            if (root.destroyed) return;
            foreach (GameObject g in Hierarchy(root))
            {
                foreach (MonoBehaviour m in Scripts(g))
                    if (m.live) { m.live = false; m.coroutines.Clear(); Send(m, "OnDisable"); }
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
            if (root.transform.parent != null) root.transform.parent.children.Remove(root.transform);
        }

        /// <summary>Instantiate: copies the object with its children and components, at the root.</summary>
        internal static Object Copy(Object original, Action<Transform> place)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            bool wasLoading = loading;
            loading = true;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> sources = Hierarchy(source);
            foreach (GameObject g in sources)
            {
                GameObject copy = new GameObject(g.name + (g == source ? "(Clone)" : ""), g.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
                copy.tag = g.tag;
                copy.m_active = g.m_active;
                map[g] = copy;
                map[g.transform] = copy.transform;
                foreach (Component c in g.components.Where(c => !(c is Transform) && !c.destroyed))
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType());
                    copy.Attach(cc);
                    map[c] = cc;
                }
            }
            Func<object, object> remap = v => v != null && map.TryGetValue(v, out object m) ? m : v;
            foreach (GameObject g in sources)
            {
                foreach (Component c in g.components.Where(c => !c.destroyed))
                    CopyFields(c, (Component)map[c], remap);
                if (g != source) ((GameObject)map[g]).transform.SetParent((Transform)map[g.transform.parent]);
            }
            GameObject root = (GameObject)map[source];
            root.transform.localPosition = source.transform.position;
            place?.Invoke(root.transform);
            loading = wasLoading;
            Refresh(root);
            return (Object)map[original];
        }

        static void CopyFields(Component from, Component to, Func<object, object> remap)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    object v = f.GetValue(from);
                    if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(remap(copy.GetValue(i)), i);
                        v = copy;
                    }
                    else if (v is Events.UnityEventBase e) v = e.CopyWith(remap);
                    // A List or other reference that is not a copied object is shared with the
                    // original here, while Unity's Instantiate gives the clone its own copy of
                    // each serialized list and class.
                    f.SetValue(to, remap(v));
                }
        }

        // ---- the player's input and what the screen shows

        /// <summary>A tap at (x, y) in pixels from the top-left, seen by the next frame.</summary>
        public static void Tap(float x, float y) { Input.Tap(x, y); }
        /// <summary>Text typed into the focused field, seen by the next frame.</summary>
        public static void TypeText(string text) { Input.inputString = text; }
        /// <summary>The GUI controls the last frame drew.</summary>
        public static IReadOnlyList<GUI.Control> Controls { get { return GUI.drawn; } }
    }
}
