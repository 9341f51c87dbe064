// Stand-in for the Unity engine (not Unity's code): the object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = "";
        internal bool m_Destroyed;
        internal bool m_IsAsset;

        public string name
        {
            get => this is Component c && c.gameObject != null ? c.gameObject.name : m_Name;
            set
            {
                if (this is Component c && c.gameObject != null) c.gameObject.name = value;
                else m_Name = value;
            }
        }

        public override string ToString() => $"{name} ({GetType().FullName})";

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target) => Engine.Keep(target);

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, position, rotation);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.m_Components)
                {
                    if (c is T t && (!(c is Behaviour b) || b.enabled)) return t;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Keep;
        /// <summary>
        /// A plain field that takes any string, while Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.gameObject = this;
            m_Components.Add(t);
            Engine.Register(this);
        }
        internal GameObject(string name, bool asAsset, bool rect)
        {
            this.name = name;
            m_IsAsset = asAsset;
            var t = rect ? new RectTransform() : new Transform();
            t.gameObject = this;
            m_Components.Add(t);
            if (!asAsset) Engine.Register(this);
        }

        public Transform transform => (Transform)m_Components[0];
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            var before = Subtree().Where(g => g.activeInHierarchy).ToList();
            m_ActiveSelf = value;
            if (m_IsAsset || Engine.s_Loading) return;
            if (value)
            {
                foreach (var g in Subtree())
                {
                    if (g.activeInHierarchy && !before.Contains(g)) g.Activated();
                }
            }
            else
            {
                foreach (var g in before)
                {
                    if (!g.activeInHierarchy) g.Deactivated();
                }
            }
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (var c in transform.m_Children.ToList())
            {
                foreach (var g in c.gameObject.Subtree()) yield return g;
            }
        }

        internal void Activated()
        {
            foreach (var mb in m_Components.OfType<MonoBehaviour>().ToList())
            {
                if (IsNull(mb)) continue;
                if (!mb.m_Awoken)
                {
                    mb.m_Awoken = true;
                    Engine.Send(mb, "Awake");
                }
                if (mb.enabled && activeInHierarchy && !IsNull(mb)) Engine.Send(mb, "OnEnable");
            }
        }

        internal void Deactivated()
        {
            foreach (var mb in m_Components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.m_Awoken && mb.enabled) Engine.Send(mb, "OnDisable");
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1 })
                {
                    if (req != null && GetComponent(req) == null) AddComponent(req == typeof(Collider2D) ? typeof(BoxCollider2D) : req);
                }
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform))
                {
                    var old = transform;
                    var rt = new RectTransform();
                    rt.gameObject = this;
                    rt.CopyFrom(old);
                    rt.m_Parent = old.m_Parent;
                    rt.m_Children.AddRange(old.m_Children);
                    foreach (var ch in rt.m_Children) ch.m_Parent = rt;
                    if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
                    m_Components[0] = rt;
                }
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.m_IsAsset = m_IsAsset;
            m_Components.Add(c);
            if (c is MonoBehaviour mb && !m_IsAsset && !Engine.s_Loading && activeInHierarchy)
            {
                mb.m_Awoken = true;
                Engine.Send(mb, "Awake");
                if (mb.enabled && !IsNull(mb)) Engine.Send(mb, "OnEnable");
            }
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !IsNull(c)) return c;
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                var t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        /// <summary>
        /// An undefined tag gives an empty array here; Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.LiveObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && mb.m_Awoken && gameObject != null && gameObject.activeInHierarchy)
                {
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped; Unity's attribute keeps it in its header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// min and max are dropped; Unity's attribute keeps them as fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        /// <summary>
        /// Takes at most two types, while Unity also accepts three.
        /// </summary>
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        /// <summary>
        /// The old name is dropped; Unity keeps it and loads data saved under it.
        /// </summary>
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
