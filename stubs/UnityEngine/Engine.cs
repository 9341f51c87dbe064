// Stand-in for the Unity engine (not Unity's code): the player loop, destruction, cloning, Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static bool s_Loading;
        internal static readonly List<(Object obj, float time)> s_PendingDestroy = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour mb, string method, float time)> s_Invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Register(GameObject go) => s_Objects.Add(go);
        internal static IEnumerable<GameObject> LiveObjects() => s_Objects.Where(g => !g.m_Destroyed).ToList();

        internal static MethodInfo Method(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null)
                    ?? t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
            }
            return s_Methods[(type, name)] = m;
        }

        /// <summary>Calls a message such as Awake or Update; an exception is logged and the frame goes on.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var m = Method(mb.GetType(), message);
            // A message the type lacks is skipped silently, including methods named in Invoke,
            // where Unity logs an error.
            if (m == null) return;
            Guard(() => m.Invoke(mb, m.GetParameters().Length == 0 ? null : args));
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Host.ExceptionCount++;
                Console.WriteLine($"{e.GetType().Name}: {e.Message}\n{e.StackTrace}");
            }
        }

        internal static void Frame()
        {
            var behaviours = LiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in behaviours)
            {
                if (!Object.IsNull(mb) && mb.enabled && mb.m_Awoken && !mb.m_Started && mb.gameObject.activeInHierarchy)
                {
                    mb.m_Started = true;
                    Send(mb, "Start");
                }
            }
            Physics2D.Step();
            foreach (var mb in behaviours)
            {
                if (!Object.IsNull(mb) && mb.enabled && mb.m_Started && mb.gameObject.activeInHierarchy) Send(mb, "Update");
            }
            foreach (var a in LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<Animator>()).ToList())
            {
                if (a.enabled) a.Step(Time.deltaTime);
            }
            Time.time += Time.deltaTime;
            foreach (var inv in s_Invokes.Where(i => i.time <= Time.time + 1e-4f).ToList())
            {
                s_Invokes.Remove(inv);
                if (!Object.IsNull(inv.mb)) Send(inv.mb, inv.method);
            }
            foreach (var co in s_Coroutines.ToList())
            {
                if (Object.IsNull(co.m_Owner) || !co.m_Owner.gameObject.activeInHierarchy) { s_Coroutines.Remove(co); continue; }
                if (co.m_Routine.Current is AsyncOperation op && !op.isDone) continue;
                Step(co);
            }
            SceneManager.Step();
            foreach (var d in s_PendingDestroy.Where(d => d.time <= Time.time + 1e-4f).ToList())
            {
                s_PendingDestroy.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            // Starts and steps the routine even on an inactive object, which Unity refuses with an
            // error; here it is dropped on the next frame.
            var co = new Coroutine { m_Owner = mb, m_Routine = routine };
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.m_Routine.MoveNext());
            if (!more) s_Coroutines.Remove(co);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time) => s_Invokes.Add((mb, method, Time.time + time));
        internal static void CancelInvoke(MonoBehaviour mb, string method) => s_Invokes.RemoveAll(i => ReferenceEquals(i.mb, mb) && i.method == method);

        internal static void Destroy(Object obj, float t)
        {
            if (Object.IsNull(obj)) return;
            s_PendingDestroy.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
                // Destroying a GameObject sends no OnDisable or OnDestroy to its scripts, unlike
                // Unity, which calls them.
                foreach (var c in go.m_Components) c.m_Destroyed = true;
                go.transform.m_Parent?.m_Children.Remove(go.transform);
                go.m_Destroyed = true;
                s_Objects.Remove(go);
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                // Only OnDisable is sent here; Unity also calls OnDestroy.
                if (c is MonoBehaviour mb && mb.m_Awoken && mb.enabled && c.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        internal static void Keep(Object target)
        {
            var go = target is GameObject g ? g : (target as Component)?.gameObject;
            // A child marks its whole root as kept, while Unity's DontDestroyOnLoad works only on
            // root objects and warns otherwise.
            if (go != null) go.transform.root.gameObject.m_Keep = true;
        }

        /// <summary>Deep copy of a GameObject (children and components) or of the GameObject a component sits on.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is GameObject go)
            {
                var map = new Dictionary<Object, Object>();
                var copy = CopyTree(go, null, map);
                copy.name = go.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
                }
                if (copy.activeInHierarchy)
                {
                    foreach (var g in copy.Subtree().Where(g => g.activeInHierarchy).ToList()) g.Activated();
                }
                return copy;
            }
            if (original is Component comp)
            {
                var g = (GameObject)Clone(comp.gameObject, position, rotation);
                int index = comp.gameObject.m_Components.IndexOf(comp);
                return g.m_Components[index];
            }
            // Other objects come back uncopied, whereas Unity's Instantiate makes a copy, for
            // instance of a ScriptableObject.
            return original;
        }

        private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, false, src.transform is RectTransform);
            dst.tag = src.tag;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.transform.CopyFrom(src.transform);
            if (parent != null)
            {
                dst.transform.m_Parent = parent;
                parent.m_Children.Add(dst.transform);
            }
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (var c in src.m_Components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = dst;
                dst.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.m_Children) CopyTree(child.gameObject, dst.transform, map);
            return dst;
        }

        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool engine = src.GetType().Assembly == typeof(Engine).Assembly;
            for (var t = src.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (t == typeof(MonoBehaviour)) continue;
                    var v = f.GetValue(src);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
                    if (v is UnityEvent e) v = e.Copy(map);
                    f.SetValue(dst, v);
                }
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message?.ToString() ?? "Null");
        /// <summary>
        /// Writes to stdout just as Log does, with no error marker, unlike Unity's error log.
        /// </summary>
        public static void LogError(object message) => Log(message);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s, while Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 600, not the real window size.
        /// </summary>
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 600;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string persistentDataPath => Host.SaveFolder;
        /// <summary>
        /// Always reports a local-network connection, whatever the real state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Host.QuitRequested = true;
        }
    }
}
