// Stand-in for the Unity engine (not Unity's code): UI components, UnityEvent, the event system's raycast and input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        /// <summary>The calls wired in the scene: a target, its method, and at most one argument.</summary>
        internal readonly List<(Object target, string method, object arg)> m_Persistent = new List<(Object, string, object)>();
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_Listeners.Add(call);
        /// <summary>Removes the listeners added from code; those wired in the scene stay, as in Unity.</summary>
        public void RemoveAllListeners() => m_Listeners.Clear();

        public void Invoke()
        {
            foreach (var (target, method, arg) in m_Persistent.ToList())
            {
                Engine.Method(target.GetType(), method).Invoke(target, arg == null ? null : new[] { arg });
            }
            foreach (var a in m_Listeners.ToList()) a();
        }

        /// <summary>A clone's own event: the wired calls, pointed at the clone's objects; listeners added from code are not copied, as in Unity.</summary>
        internal UnityEvent Copy(Dictionary<Object, Object> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy.m_Persistent.AddRange(m_Persistent.Select(p => (map.TryGetValue(p.target, out var t) ? t : p.target, p.method, p.arg)));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Scrollbar : Selectable
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        /// <summary>
        /// The event system argument is ignored, unlike Unity, which keeps it on the event data.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : Behaviour
    {
        public static EventSystem current => Object.FindObjectOfType<EventSystem>();

        /// <summary>The active UI graphics whose screen rectangle holds the pointer, topmost (drawn last) first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            var drawn = new List<GameObject>();
            foreach (var root in Engine.LiveObjects().Where(g => g.transform.parent == null))
            {
                drawn.AddRange(root.Subtree());
            }
            for (int i = drawn.Count - 1; i >= 0; i--)
            {
                var g = drawn[i];
                if (!g.activeInHierarchy || !(g.transform is RectTransform rt)) continue;
                var graphic = g.GetComponent<Graphic>();
                // Any enabled Graphic under a RectTransform is hit, with no Canvas or
                // GraphicRaycaster needed, unlike Unity, which only reaches graphics through a
                // raycaster on their canvas.
                if (graphic == null || !graphic.enabled) continue;
                if (rt.ScreenRect.Contains(eventData.position)) raycastResults.Add(new RaycastResult { gameObject = g });
            }
        }
    }
}

namespace UnityEngine
{
    public enum KeyCode
    {
        /// <summary>
        /// Only these four keys exist, and their numeric values differ from Unity's, so casts
        /// between KeyCode and int do not match Unity.
        /// </summary>
        A, D, S, W
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        internal static Touch? s_Touch;

        public static bool GetKey(KeyCode key) => s_Keys.Contains(key);
        /// <summary>
        /// At most one touch exists here, where Unity reports every finger on the screen.
        /// </summary>
        public static int touchCount => s_Touch.HasValue ? 1 : 0;
        public static Touch GetTouch(int index)
        {
            if (index != 0 || !s_Touch.HasValue) throw new ArgumentException("Index out of bounds.");
            return s_Touch.Value;
        }
    }
}
