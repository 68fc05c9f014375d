// Stand-in for the Unity engine: the host's side, which loads a scene and plays its frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static string pendingScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The live objects of the current scene, in the order they were made.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects => live;

        /// <summary>
        /// The builder makes the scene's objects, as the scene file would.
        /// </summary>
        public static void Register(string scene, Action build) => scenes[scene] = build;

        public static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            EndFrame();
        }

        /// <summary>
        /// Makes the object a prefab asset: not live, so it gets no messages and touches nothing.
        /// </summary>
        public static GameObject Prefab(GameObject asset)
        {
            live.Remove(asset);
            return asset;
        }

        public static void Frame()
        {
            var scripts = RunningComponents<MonoBehaviour>();
            foreach (var script in scripts) if (Running(script.gameObject) && started.Add(script)) Call(script, "Start");
            foreach (var script in scripts) if (Running(script.gameObject)) Call(script, "Update");

            var colliders = RunningComponents<Collider2D>();
            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!Running(a.gameObject) || !Running(b.gameObject) || !a.Overlaps(b)) continue;
                    overlapping.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    a.gameObject.SendMessage("OnTriggerEnter2D", b);
                    b.gameObject.SendMessage("OnTriggerEnter2D", a);
                }
            }
            touching = overlapping;
            EndFrame();
        }

        static void EndFrame()
        {
            live.RemoveAll(o => o.destroyed);
            if (pendingScene == null) return;
            var build = scenes[pendingScene];
            pendingScene = null;
            live.Clear();
            started.Clear();
            touching.Clear();
            build();
        }

        static bool Running(GameObject o) => o.activeSelf && !o.destroyed;

        static List<T> RunningComponents<T>() => live.Where(Running).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Call(MonoBehaviour script, string method, object value = null)
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>
    /// The device's stand-in: the host sets it between frames.
    /// </summary>
    public static class Input
    {
        static bool held;
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;

        public static bool GetMouseButton(int button) => button == 0 && held;

        /// <summary>
        /// Presses at a screen point, or nothing when null (the cursor stays where it was). As on a
        /// phone, a finger down also holds the mouse button at the touch point.
        /// </summary>
        public static void Set(Vector3? press, bool touch)
        {
            held = press.HasValue;
            if (held) mousePosition = press.Value;
            touches = held && touch ? new[] { new Touch { position = press.Value } } : new Touch[0];
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene replaces all live objects at the end of this frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
