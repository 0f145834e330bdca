// Stand-in for the engine: not the engine, only what this game's scripts call. Objects, game
// objects, components and behaviours; copies, finds and end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool m_bDestroyed;

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_bDestroyed; }

        // A destroyed object equals null and is false, as the scripts expect.
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name here, while Unity's ToString adds the type in parentheses after the
        /// name.
        /// </summary>
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Engine.Copy(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Engine.Copy(original);
            Transform t = Engine.Owner(copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) { Engine.s_toDestroy.Add(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            Engine.Root(Engine.Owner(obj)).m_bKeep = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(g => g.m_components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool m_bActive = true, m_bKeep, m_bAsset;
        internal readonly List<Component> m_components = new List<Component>();
        readonly Transform m_transform;

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            Attach(m_transform);
            Engine.s_objects.Add(this);
        }

        public Transform transform { get { return m_transform; } }
        public bool activeSelf { get { return m_bActive; } }
        public bool activeInHierarchy { get { return m_bActive && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            m_bActive = value;
            Engine.AwakeTree(this);
        }

        public T GetComponent<T>() where T : Component { return m_components.OfType<T>().FirstOrDefault(); }

        // For the host, which builds the scenes.
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Engine.AwakeTree(this);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            m_components.Add(c);
        }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        /// <summary>
        /// The name is compared whole here, while Unity reads a name containing slashes as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public AudioSource audio { get { return gameObject.audio; } }
        public GUITexture guiTexture { get { return gameObject.guiTexture; } }
        public Renderer renderer { get { return gameObject.renderer; } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool m_bAwoken, m_bStarted;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, while Unity's StartCoroutine returns a Coroutine that can later be
        /// stopped.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_fSeconds;
        public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
    }

    // Positions are kept in world space; moving a parent moves its children with it.
    public sealed class Transform : Component
    {
        Vector3 m_position;
        Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// A plain field here: setting it neither turns nor moves the children, whereas in Unity a
        /// parent's rotation carries its children round with it.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get { return m_position; }
            set
            {
                Vector3 delta = value - m_position;
                m_position = value;
                foreach (Transform child in m_children)
                    child.position += delta;
            }
        }

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (m_parent != null)
                    m_parent.m_children.Remove(this);
                m_parent = value;
                if (value != null)
                    value.m_children.Add(this);
            }
        }

        // Along the world axes.
        public void Translate(Vector3 v) { position += v; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle, axis); }
    }
}
