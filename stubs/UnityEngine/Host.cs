// Stand-in for the Unity engine (not Unity's code): the host's side, which Unity itself has no API for:
// folders, the first scene, frames, held keys, touches, logged exceptions.
using System;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The project's top folder: the first folder above this program that holds src/Assets/Resources.</summary>
        public static readonly string ProjectFolder = FindProject();
        public static string ResourcesFolder = Path.Combine(ProjectFolder, "src", "Assets", "Resources");
        public static string ScenesFolder = Path.Combine(ProjectFolder, "example", "Scenes");
        public static string SaveFolder = Path.Combine(ProjectFolder, "save");
        public static int ExceptionCount;
        public static bool QuitRequested;

        private static string FindProject()
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets", "Resources"))) return d.FullName;
                }
            }
            return Directory.GetCurrentDirectory();
        }

        public static string ActiveScene => SceneManager.GetActiveScene().name;

        /// <summary>Loads the first scene at once.</summary>
        public static void LoadScene(string name)
        {
            Directory.CreateDirectory(SaveFolder);
            SceneManager.Load(name);
        }

        public static void Frame()
        {
            Engine.Frame();
            if (Input.s_Touch.HasValue && (Input.s_Touch.Value.phase == TouchPhase.Ended || Input.s_Touch.Value.phase == TouchPhase.Canceled))
            {
                Input.s_Touch = null;
            }
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void HoldKey(KeyCode key) => Input.s_Keys.Add(key);
        public static void ReleaseKey(KeyCode key) => Input.s_Keys.Remove(key);

        /// <summary>Sets the touch of the next frames; a touch that begins fixes its raw position.</summary>
        public static void SetTouch(Vector2 position, TouchPhase phase)
        {
            var raw = phase == TouchPhase.Began || !Input.s_Touch.HasValue ? position : Input.s_Touch.Value.rawPosition;
            Input.s_Touch = new Touch { position = position, rawPosition = raw, phase = phase };
        }

        /// <summary>Destroys every object and forgets all engine state (for tests).</summary>
        public static void Reset()
        {
            foreach (var go in Engine.s_Objects.ToList()) Engine.DestroyNow(go);
            Engine.s_Objects.Clear();
            Engine.s_PendingDestroy.Clear();
            Engine.s_Invokes.Clear();
            Engine.s_Coroutines.Clear();
            Resources.s_Cache.Clear();
            SceneManager.Reset();
            Physics2D.Reset();
            Input.s_Keys.Clear();
            Input.s_Touch = null;
            Time.time = 0;
            Random.s_Random = new System.Random(0);
            ExceptionCount = 0;
            QuitRequested = false;
        }
    }
}
