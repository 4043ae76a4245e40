// Stand-in for the engine's object model: objects, game objects with their components, behaviours
// and transforms. Lifecycle, frames and scenes are driven by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

        // A destroyed object equals null, as scripts expect after a Destroy.
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null)) return !Alive(b);
            if (ReferenceEquals(b, null)) return !Alive(a);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        /// <summary>
        /// Only the same reference counts as equal, so a destroyed object's Equals(null) is false
        /// here, while Unity's Equals treats a destroyed object as equal to null just as == does.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (Alive(obj)) Engine.QueueDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (Alive(go)) go.transform.root.gameObject.m_keepOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_active = true;
        internal bool m_isAsset;
        internal bool m_keepOnLoad;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.m_gameObject = this;
            m_components.Add(t);
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)m_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.m_parent)
                    if (!t.gameObject.m_active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_active == value) return;
            m_active = value;
            if (value) Engine.Activated(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in m_components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>This object's and its active descendants' components, depth first in child order.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list) where T : Component
        {
            if (!go.m_active) return;
            foreach (var c in go.m_components)
                if (c is T) list.Add((T)c);
            foreach (var child in go.transform.m_children)
                Collect(child.gameObject, list);
        }

        public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, true); }
        public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, true); }

        public static GameObject Find(string name)
        {
            // The name must match exactly; Unity also accepts a path of names joined by slashes,
            // which finds nothing here unless some object has that exact name.
            foreach (var go in Engine.s_objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no object carries gives null, and so does one never defined, unlike
            // Unity, which throws a UnityException for a tag not defined in its tag list.
            foreach (var go in Engine.s_objects)
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return m_gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }

        public Renderer renderer { get { return m_gameObject.renderer; } }
        public Collider collider { get { return m_gameObject.collider; } }
        public AudioSource audio { get { return m_gameObject.audio; } }
        public Animation animation { get { return m_gameObject.animation; } }
        public Camera camera { get { return m_gameObject.camera; } }
        public GUITexture guiTexture { get { return m_gameObject.guiTexture; } }

        /// <summary>Copies what a clone of this component keeps (built-in components; scripts are copied by field).</summary>
        internal virtual void CopyFrom(Component original) { }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool m_awoken, m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (value && m_awoken && m_gameObject.activeInHierarchy && this is MonoBehaviour)
                    Engine.Call((MonoBehaviour)this, "OnEnable");
            }
        }

        internal override void CopyFrom(Component original) { m_enabled = ((Behaviour)original).m_enabled; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public sealed class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                // World position and rotation are saved and restored, but localScale is kept, so
                // under a scaled parent the world scale changes, whereas Unity's parent setter
                // also adjusts localScale to keep it.
                Vector3 p = position;
                Quaternion r = rotation;
                if (m_parent != null) m_parent.m_children.Remove(this);
                m_parent = value;
                if (value != null) value.m_children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }

        /// <summary>A direct child by name, active or not.</summary>
        public Transform Find(string name)
        {
            // Unity's Transform.Find also takes a slash-separated path to reach deeper
            // descendants; here the whole string is compared with each direct child's name.
            foreach (var c in m_children)
                if (c.name == name) return c;
            return null;
        }
        public Transform FindChild(string name) { return Find(name); }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal object m_wait;
        internal int m_yieldFrame;
        internal double m_resumeAt;
        internal bool m_done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
