// Stand-in for the Unity engine (not Unity's code): renderers, art assets, camera, light, sound and the animator, as data only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
        internal Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        private Material m_Shared;
        private bool m_Instanced;

        public Material sharedMaterial
        {
            get => m_Shared;
            set { m_Shared = value; m_Instanced = false; }
        }

        /// <summary>As in Unity, reading material gives this renderer its own copy of the shared one.</summary>
        public Material material
        {
            get
            {
                if (m_Shared != null && !m_Instanced)
                {
                    m_Shared = new Material(m_Shared) { name = m_Shared.name + " (Instance)" };
                    m_Instanced = true;
                }
                return m_Shared;
            }
            set { m_Shared = value; m_Instanced = false; }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // The box is the transform's scale around its position, whatever the sprite,
                // unlike Unity, which sizes it from the drawn mesh or sprite.
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum LightType
    {
        Directional,
        Point
    }

    public class Light : Behaviour
    {
        public LightType type = LightType.Point;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float nearClipPlane = 0.3f;

        public static Camera main => Engine.LiveObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // Projects as an unrotated orthographic camera in every case, unlike Unity, where a
            // camera may be perspective or turned.
            return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            return new Ray(o, Vector3.forward);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only marks the source as playing, with no sound, and the flag is never cleared; in Unity
        /// isPlaying turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>Plays named states; a played state ends after StateLength seconds and calls its behaviours' OnStateExit.</summary>
    public class Animator : Behaviour
    {
        public const float StateLength = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        private List<StateMachineBehaviour> m_Behaviours = new List<StateMachineBehaviour>();
        private string m_State;
        private float m_Time;

        public void Play(string stateName)
        {
            m_State = stateName;
            m_Time = 0;
        }

        /// <summary>The controller's behaviour of that type (a blank controller holds one of each type asked for).</summary>
        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            var b = m_Behaviours.OfType<T>().FirstOrDefault();
            if (b == null)
            {
                // Unity returns null when the controller holds no behaviour of that type, where
                // this stub makes one.
                b = (T)Activator.CreateInstance(typeof(T), true);
                m_Behaviours.Add(b);
            }
            return b;
        }

        internal void Step(float dt)
        {
            if (m_State == null) return;
            m_Time += dt;
            if (m_Time + 1e-4f < StateLength) return;
            var info = new AnimatorStateInfo();
            m_State = null;
            foreach (var b in m_Behaviours.ToList()) Engine.Guard(() => b.OnStateExit(this, info, 0));
        }
    }

    public class Animation : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }
}
