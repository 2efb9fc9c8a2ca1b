// A stand-in for the Unity engine, which is not to be had here. It holds only what the game's scripts and
// the example's start call, and does the engine's part for them: the objects of the loaded scene, their
// components, the frame loop, the held keys and the scenes that the host has added.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { W, A, D, X, C, P }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);
        public static Vector3 operator *(Vector3 a, float d) => d * a;
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public static class Time
    {
        // the fixed step: every frame runs FixedUpdate once
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        // set by the host before each frame: the keys held
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Application
    {
        public static bool quit;
        public static void Quit() { quit = true; }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, children are not copied, and Awake waits for the next frame.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject from = (original as Component).gameObject;
            var copy = new GameObject(from.name) { activeSelf = from.activeSelf };
            copy.transform.position = from.transform.position;
            foreach (Component c in from.components.Skip(1)) {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.started = false;
                copy.components.Add(clone);
            }
            return copy.GetComponent<T>();
        }

        /// <summary>
        /// Unity destroys only after the current frame's updates and also takes a lone component;
        /// this stub removes a GameObject at once and does nothing for a component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.objects.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy =>
            activeSelf && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class Collider2D : Component
    {
        // a box of one unit square round its object's position
        public bool OverlapPoint(Vector3 point) =>
            Math.Abs(point.x - transform.position.x) <= 0.5f && Math.Abs(point.y - transform.position.y) <= 0.5f;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        public static void print(object message) { Console.WriteLine(message); }
    }

    // The host's side: the objects of the loaded scene and one frame of them.
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();

        public static void Frame()
        {
            var all = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            var fresh = all.Where(b => !b.started).ToList();
            foreach (var b in fresh) b.started = true;
            foreach (var step in new[] { "Awake", "Start", "FixedUpdate", "Update" })
                foreach (var b in step == "Awake" || step == "Start" ? fresh : all)
                    if (b.gameObject.activeInHierarchy)
                        b.GetType().GetMethod(step, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // the scenes of the build settings, added by the host: each builds its objects
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>
        /// Unity loads the scene in the next frame; this stub swaps the objects at once, inside the
        /// call.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out Action build)) {
                Console.Error.WriteLine("Scene '" + sceneName + "' is not in the build settings and can't be loaded.");
                return;
            }
            Engine.objects.Clear();
            build();
        }
    }
}
