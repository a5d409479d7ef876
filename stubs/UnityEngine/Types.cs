// Stand-in for the Unity engine's values, statics, assets, audio and animation: the members that
// the game's scripts and the host call, with Unity's rules where the scripts rely on them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1, 1, 1);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;

        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static int FloorToInt(float f) => (int)Math.Floor(f);

        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + random.Next(0x1000001) / (float)0x1000000 * (maxInclusive - minInclusive);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        internal static float step;
        public static float deltaTime => step * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Only writes the URL, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Open URL " + url);
    }

    /// <summary>
    /// Values kept in a file in the working directory: read at first use, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string path = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                // Values live in a tab-separated text file in the working directory, not where
                // Unity keeps PlayerPrefs on each platform.
                return values ??= File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }

        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);

        public static void DeleteAll() => Values.Clear();

        public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));

        internal static void Forget() => values = null;
    }

    /// <summary>
    /// Writes each sound to the console by the name of its clip.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float level = 1;
        public AudioClip clip;

        public float volume
        {
            get => level;
            set => level = Mathf.Clamp01(value);
        }

        /// <summary>
        /// Play and the other sound calls only write a line; unlike Unity, no sound is made.
        /// </summary>
        public void Play() => Debug.Log(gameObject.name + " plays " + clip?.name);

        public void PlayOneShot(AudioClip sound) => Debug.Log(gameObject.name + " plays once " + sound?.name);

        public void Pause() => Debug.Log(gameObject.name + " pauses");

        public void UnPause() => Debug.Log(gameObject.name + " resumes");
    }

    /// <summary>
    /// Plays states that the host gives as a controller would: a length, events that call a method
    /// on the components of this GameObject, and the state that follows. Play writes the state.
    /// </summary>
    public class Animator : Behaviour
    {
        private class State
        {
            public string next;
            public float length;
            public (float time, string method)[] events;
        }

        private readonly Dictionary<string, State> states = new Dictionary<string, State>();
        private readonly Dictionary<int, (State state, float time)> layers = new Dictionary<int, (State, float)>();

        public void AddState(string name, float length, string next, params (float time, string method)[] events)
        {
            states[name] = new State { length = length, next = next, events = events };
        }

        public void Play(string stateName) => Play(stateName, 0);

        public void Play(string stateName, int layer)
        {
            layers[layer] = (states[stateName], 0);
            Debug.Log(gameObject.name + " animates " + stateName);
        }

        internal void Advance(float deltaTime)
        {
            foreach (int layer in layers.Keys.ToList())
            {
                (State state, float time) = layers[layer];
                float now = time + deltaTime;
                bool done = now >= state.length;
                layers[layer] = (state, now);
                foreach ((float at, string method) in state.events)
                {
                    if (at >= time && (at < now || done))
                    {
                        foreach (MonoBehaviour m in gameObject.components.OfType<MonoBehaviour>().ToList())
                            m.Call(method);
                    }
                }
                if (done && layers[layer] == (state, now))
                {
                    if (state.next != null)
                        layers[layer] = (states[state.next], 0);
                    else
                        layers.Remove(layer);
                }
            }
        }
    }
}
