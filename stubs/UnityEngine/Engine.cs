// Stand-in for the engine: not the engine. The frame loop, scene loads and the small surface the
// host drives: register scene builders, start, run a frame, point, click and press keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly List<string> Reports = new List<string>();
        public static bool HasQuit;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Object> s_toDestroy = new List<Object>();
        internal static float s_fRealTime;
        internal static int s_nLevel;
        internal static bool s_bMouseDown;
        internal static KeyCode s_key;
        internal static Vector3 s_v3Mouse;

        class Routine { public MonoBehaviour m_owner; public IEnumerator m_routine; public float m_fResumeAt; public int m_nFrame; }
        static readonly List<Routine> s_routines = new List<Routine>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> s_scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        static int s_nPendingLevel = -1, s_nFrame;
        static bool s_bLoading;
        static GameObject s_pointed, s_entered;

        public static void AddScene(int index, string name, Action build) { s_scenes[index] = new KeyValuePair<string, Action>(name, build); }
        public static string SceneName { get { return s_scenes[s_nLevel].Key; } }
        public static IEnumerable<GameObject> Objects { get { return Live(); } }

        // Starts afresh at a scene: every object is gone, time runs, the random seed is the fixed one.
        public static void Start(int index)
        {
            foreach (GameObject g in s_objects.ToArray())
                Kill(g);
            s_toDestroy.Clear();
            s_routines.Clear();
            Reports.Clear();
            HasQuit = false;
            s_pointed = s_entered = null;
            s_nPendingLevel = -1;
            s_bMouseDown = false;
            s_key = KeyCode.None;
            Time.timeScale = 1;
            Time.time = 0;
            // The seed is reset to 1 on every start, so runs repeat exactly; Unity seeds its
            // generator differently at each launch.
            Random.seed = 1;
            AudioListener.volume = 1;
            Load(index);
        }

        // Prefabs are assets outside every scene: no messages, never found, kept across loads.
        public static void Prefab(GameObject g)
        {
            g.m_bAsset = true;
            s_objects.Remove(g);
            foreach (Transform child in g.transform.m_children)
                Prefab(child.gameObject);
        }

        public static void Point(GameObject g) { s_pointed = g; s_v3Mouse = g.transform.position; }
        public static void Click(GameObject g) { Point(g); s_bMouseDown = true; }
        public static void Press(KeyCode key) { s_key = key; }

        public static void Frame()
        {
            s_nFrame++;
            // Each frame advances a fixed 0.02 seconds scaled by timeScale, whereas Unity's
            // deltaTime follows the real frame time.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            s_fRealTime += FrameTime;

            foreach (Behaviour b in Running())
                if (!b.m_bStarted && Runs(b))
                {
                    b.m_bStarted = true;
                    // A Start that returns IEnumerator is invoked here but its routine is dropped,
                    // whereas Unity runs it as a coroutine.
                    Call(b, "Start");
                }

            GameObject over = Runs(s_pointed) ? s_pointed : null;
            if (!ReferenceEquals(over, s_entered))
            {
                if (Runs(s_entered))
                    Send(s_entered, "OnMouseExit");
                s_entered = over;
                if (over != null)
                    Send(over, "OnMouseEnter");
            }
            if (over != null)
            {
                Send(over, "OnMouseOver");
                if (s_bMouseDown)
                    Send(over, "OnMouseDown");
            }

            foreach (Behaviour b in Running())
                if (b.m_bStarted && Runs(b))
                    Call(b, "Update");

            foreach (Routine r in s_routines.ToArray())
            {
                if (!Runs(r.m_owner))
                    s_routines.Remove(r);
                else if (r.m_nFrame < s_nFrame && Time.time >= r.m_fResumeAt)
                {
                    s_routines.Remove(r);
                    Step(r);
                }
            }

            s_bMouseDown = false;
            s_key = KeyCode.None;
            Object[] doomed = s_toDestroy.ToArray();
            s_toDestroy.Clear();
            foreach (Object o in doomed)
            {
                if (o is GameObject g)
                    Kill(g);
                else if (o is Component c && !(c is Transform))
                {
                    c.m_bDestroyed = true;
                    c.gameObject.m_components.Remove(c);
                }
            }
            if (s_nPendingLevel >= 0)
            {
                int level = s_nPendingLevel;
                s_nPendingLevel = -1;
                foreach (GameObject g in s_objects.ToArray())
                    if (!Root(g).m_bKeep)
                        Kill(g);
                Load(level);
            }
        }

        internal static IEnumerable<GameObject> Live() { return s_objects.Where(g => g.activeInHierarchy).ToArray(); }

        internal static void RequestLoad(string name)
        {
            foreach (var scene in s_scenes)
                if (scene.Value.Key == name)
                {
                    RequestLoad(scene.Key);
                    return;
                }
            throw new ArgumentException("No scene named " + name);
        }
        internal static void RequestLoad(int index) { s_nPendingLevel = index; }

        internal static void Report(string what) { Reports.Add(what); }

        static void Load(int index)
        {
            s_nLevel = index;
            s_bLoading = true;
            s_scenes[index].Value();
            s_bLoading = false;
            foreach (GameObject g in s_objects.ToArray())
                AwakeTree(g);
        }

        internal static void AwakeTree(GameObject g)
        {
            if (s_bLoading || g.m_bAsset || !g.activeInHierarchy)
                return;
            foreach (Behaviour b in g.m_components.OfType<Behaviour>().ToArray())
                if (!b.m_bAwoken)
                {
                    b.m_bAwoken = true;
                    Call(b, "Awake");
                }
            foreach (Transform child in g.transform.m_children.ToArray())
                AwakeTree(child.gameObject);
        }

        // The game object of a game object or of a component.
        internal static GameObject Owner(Object o) { return o as GameObject ?? (o as Component)?.gameObject; }

        internal static GameObject Root(GameObject g)
        {
            Transform t = g.transform;
            while (t.parent != null)
                t = t.parent;
            return t.gameObject;
        }

        /// <summary>
        /// Destroyed objects get no OnDisable or OnDestroy message here, unlike in Unity, because
        /// no such message is ever sent.
        /// </summary>
        static void Kill(GameObject g)
        {
            if (g.m_bDestroyed)
                return;
            g.m_bDestroyed = true;
            s_objects.Remove(g);
            foreach (Component c in g.m_components)
                c.m_bDestroyed = true;
            foreach (Transform child in g.transform.m_children.ToArray())
                Kill(child.gameObject);
            g.transform.parent = null;
        }

        static bool Runs(Object o)
        {
            GameObject g = Owner(o);
            return o && g && !g.m_bAsset && g.activeInHierarchy && (!(o is Behaviour b) || b.enabled);
        }

        static List<Behaviour> Running() { return s_objects.SelectMany(g => g.m_components).OfType<Behaviour>().ToList(); }

        static void Send(GameObject g, string message)
        {
            foreach (Behaviour b in g.m_components.OfType<Behaviour>().ToArray())
                if (Runs(b))
                    Call(b, message);
        }

        // Messages go by name, whatever their access, to the most derived override.
        static void Call(Behaviour b, string message)
        {
            string key = b.GetType().FullName + "." + message;
            if (!s_methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_methods[key] = method;
            }
            try
            {
                method?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                // An exception in a message is rethrown and stops the frame loop, whereas Unity
                // logs it and carries on.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Step(new Routine { m_owner = owner, m_routine = routine });
        }

        static void Step(Routine r)
        {
            if (!r.m_routine.MoveNext())
                return;
            WaitForSeconds wait = r.m_routine.Current as WaitForSeconds;
            r.m_fResumeAt = Time.time + (wait != null ? wait.m_fSeconds : 0);
            r.m_nFrame = s_nFrame;
            s_routines.Add(r);
        }

        // Copies a game object, or the object of a component, with its children; references inside
        // the copied hierarchy point at the copies.
        internal static Object Copy(Object original)
        {
            GameObject source = Owner(original);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            AwakeTree(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, m_bActive = source.m_bActive };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.position = source.transform.position;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.parent = parent;
            foreach (Component c in source.m_components)
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType());
                    copy.Attach(n);
                    map[c] = n;
                }
            foreach (Transform child in source.transform.m_children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // All instance fields are copied, private and non-serialized ones too, whereas Unity's
            // Instantiate copies only serialized fields.
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map));
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy))
                return copy;
            if (value is Array a)
            {
                Array b = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++)
                    b.SetValue(Remap(a.GetValue(i), map), i);
                return b;
            }
            return value;
        }
    }
}
