// Stand-in for the Unity engine, which cannot be had here: only the types and members that the game's
// scripts use, with Unity's names and Unity's behaviour, and a player loop. Not Unity, not the game.
// The stand-in's own additions are marked as such.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        static bool Alive(Object o) => o is not null && !o.destroyed && (o is not Component c || Alive(c.gameObject));

        public static implicit operator bool(Object exists) => Alive(exists);
        public static bool operator ==(Object x, Object y) => ReferenceEquals(x, y) || !Alive(x) && !Alive(y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction happens at once in this stub; Unity defers the actual destruction until
        /// after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                g.SetActive(false);
                foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
                StandIn.objects.Remove(g);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Does nothing in this stub; Unity keeps the target alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            StandIn.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => StandIn.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour m) Enable(m);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Changed(value);
        }

        // Awake once, when first active; OnEnable and OnDisable on each change; a deactivated script's coroutines end.
        void Changed(bool active)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
            {
                if (activeInHierarchy != active) return;
                if (active) Enable(m);
                else
                {
                    m.StopAllCoroutines();
                    StandIn.Call(m, "OnDisable");
                }
            }
            foreach (Transform child in transform.children.ToArray())
                if (activeInHierarchy == active && child.gameObject.activeSelf) child.gameObject.Changed(active);
        }

        static void Enable(MonoBehaviour m)
        {
            if (!m.awoken)
            {
                m.awoken = true;
                StandIn.Call(m, "Awake");
            }
            StandIn.Call(m, "OnEnable");
        }

        public void SendMessage(string methodName) => Send(methodName);
        public void SendMessage(string methodName, object value) => Send(methodName, value);

        /// <summary>
        /// A message that no script on the object handles is ignored silently here, whereas Unity
        /// by default logs an error saying the message has no receiver.
        /// </summary>
        void Send(string methodName, params object[] args)
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) StandIn.Call(m, methodName, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            IEnumerable<Transform> Tree(Transform t) => t.children.SelectMany(Tree).Prepend(t);
            return Tree(transform).Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localScale { get; set; } = Vector3.one;

        // Stand-in's own addition: the transform that the last LookAt turned this one toward.
        public Transform lookingAt { get; private set; }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void LookAt(Transform target) => lookingAt = target;
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => StandIn.Run(this, Later(methodName, time), true);

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            StandIn.Call(this, methodName);
        }

        public void StartCoroutine(string methodName) => StandIn.Run(this, (IEnumerator)StandIn.Call(this, methodName), false);
        public void StartCoroutine(string methodName, object value) => StandIn.Run(this, (IEnumerator)StandIn.Call(this, methodName, value), false);
        public void StopAllCoroutines() => StandIn.routines.RemoveAll(r => r.owner == this && !r.invoke);
    }

    // Stand-in's own addition, not Unity: the scene's objects, and the player loop that a test or the example plays.
    public static class StandIn
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public bool invoke;
            public double at;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static double now;
        static int frame;

        // Plays the player loop for that many seconds, in frames of fixed length, without waiting on the clock.
        public static void Play(float seconds, float frameTime = 0.02f)
        {
            for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--)
            {
                frame++;
                now += frameTime;
                Time.unscaledDeltaTime = frameTime;
                List<MonoBehaviour> scripts = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour m in scripts)
                {
                    if (m.started || !m || !m.gameObject.activeInHierarchy) continue;
                    m.started = true;
                    Call(m, "Start");
                }
                foreach (MonoBehaviour m in scripts) if (m && m.gameObject.activeInHierarchy) Call(m, "Update");
                foreach (Routine r in routines.ToArray())
                    if (routines.Contains(r) && r.frame < frame && r.at <= now + 1e-4 && r.owner && (r.invoke || r.owner.gameObject.activeInHierarchy)) Step(r);
            }
        }

        // Empties the scene.
        public static void Clear()
        {
            foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
            routines.Clear();
            SceneManagement.SceneManager.loadedScene = -1;
        }

        internal static object Call(object target, string methodName, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(i => i.Name == methodName && i.GetParameters().Length <= args.Length)
                .OrderByDescending(i => i.GetParameters().Length).FirstOrDefault();
            return method?.Invoke(target, args.Take(method.GetParameters().Length).ToArray());
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps, bool invoke)
        {
            Routine r = new Routine { owner = owner, steps = steps, invoke = invoke };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.steps.MoveNext()) routines.Remove(r);
            else
            {
                r.at = now + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
                r.frame = frame;
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static class Time
    {
        public static float unscaledDeltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal int sceneBuildIndex;
        bool allow = true;

        /// <summary>
        /// Here a scene opens only when this setter is given true, and it opens at once. In Unity
        /// the load runs over frames and, with the default of true, activates by itself without the
        /// setter being touched.
        /// </summary>
        public bool allowSceneActivation
        {
            get => allow;
            set
            {
                allow = value;
                if (value) SceneManagement.SceneManager.Open(sceneBuildIndex);
            }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds only ints, in memory for the life of the process; Unity writes prefs to disk so
        /// they outlive the run.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public enum SystemLanguage { Chinese, English, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Application
    {
        /// <summary>
        /// Taken from the process's UI culture, where every Chinese culture gives
        /// ChineseSimplified; Unity reports the device's language and can also give
        /// ChineseTraditional.
        /// </summary>
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "zh" => SystemLanguage.ChineseSimplified,
            "en" => SystemLanguage.English,
            _ => SystemLanguage.Unknown
        };
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Font : Object { }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class ParticleSystem : Component
    {
        public int played; // stand-in's own addition: how often Play was called

        public void Play() => played++;
    }

    public class AudioSource : Behaviour
    {
        public int played; // stand-in's own addition: how often Play was called

        public void Play() => played++;
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
}

namespace UnityEngine.Assertions
{
    public static class Assert { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Stand-in's own addition: the build index of the scene that opened last, -1 when none has.
        public static int loadedScene = -1;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => new AsyncOperation { sceneBuildIndex = sceneBuildIndex };

        internal static void Open(int sceneBuildIndex)
        {
            loadedScene = sceneBuildIndex;
            Debug.Log("[Unity] scene " + sceneBuildIndex + " opened");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Font font;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class RawImage : Component
    {
        public Texture texture;
    }
}
