// Stand-in for the Unity engine's scene objects: GameObject, Transform, components and the
// MonoBehaviour lifecycle, with the scene loading and the frame loop (Engine) that the host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Destroys at once in this stub, unlike Unity, which destroys the object after the current
        /// frame's update.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool loaded, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                Engine.Refresh(this);
            }
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale = Vector3.one;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Matches only a direct child by exact name, unlike Unity's Transform.Find, which also
        /// follows paths split by '/'.
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);

        /// <summary>
        /// worldPositionStays is ignored; this stub keeps no positions.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            Engine.Refresh(gameObject);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public static void print(object message) => Debug.Log(message);

        internal void SetLive(bool on)
        {
            if (on == live)
                return;
            live = on;
            if (on && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            Call(on ? "OnEnable" : "OnDisable");
        }

        internal void Call(string method)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (info != null)
                Engine.Guard(() => info.Invoke(this, null));
        }
    }

    /// <summary>
    /// The engine's part that the host calls: scenes by name, a new run, frames.
    /// </summary>
    public static class Engine
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// Starts as a new run of the program would: no objects, PlayerPrefs read again from the file.
        /// </summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            PlayerPrefs.Forget();
            Time.timeScale = 1;
        }

        /// <summary>
        /// Runs one frame: Start for what has not started, Update, then the animators.
        /// </summary>
        public static void Frame(float step)
        {
            Time.step = step;
            List<MonoBehaviour> live = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.live).ToList();
            foreach (MonoBehaviour m in live)
            {
                if (m.live && !m.started)
                {
                    m.started = true;
                    m.Call("Start");
                }
            }
            foreach (MonoBehaviour m in live)
            {
                // Unlike Unity, a MonoBehaviour whose enabled field is false still gets Update
                // here, and setting enabled calls no OnEnable or OnDisable; only the object's
                // active state counts.
                if (m.live)
                    m.Call("Update");
            }
            foreach (Animator animator in Object.FindObjectsOfType<Animator>())
            {
                if (animator.enabled)
                    animator.Advance(Time.deltaTime);
            }
        }

        /// <summary>
        /// An exception in a script is written out and the game goes on, as in Unity.
        /// </summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.Log((e.InnerException ?? e).ToString());
            }
        }

        internal static void LoadScene(string name)
        {
            // Loads at once, with Awake and OnEnable run before the call returns, unlike Unity's
            // SceneManager.LoadScene, which finishes loading in the next frame.
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList())
                Destroy(root);
            scenes[name]();
            List<GameObject> built = GameObject.all.Where(g => !g.loaded).ToList();
            built.ForEach(g => g.loaded = true);
            foreach (GameObject root in built.Where(g => g.transform.parent == null))
                Refresh(root);
        }

        internal static void Refresh(GameObject root)
        {
            foreach (GameObject g in Subtree(root).ToList())
            {
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (g.loaded)
                        m.SetLive(g.activeInHierarchy);
                }
            }
        }

        internal static void Destroy(GameObject root)
        {
            root.transform.parent?.children.Remove(root.transform);
            foreach (GameObject g in Subtree(root).ToList())
            {
                GameObject.all.Remove(g);
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>())
                {
                    m.SetLive(false);
                    if (m.awoken)
                        m.Call("OnDestroy");
                }
                g.loaded = false;
            }
        }

        private static IEnumerable<GameObject> Subtree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.SelectMany(c => Subtree(c.gameObject)));
        }
    }
}
