// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.SceneManagement,
// UnityEngine.SocialPlatforms): objects and components, the Awake/OnEnable/Start/Update/OnDisable
// lifecycle, scenes, frames, coroutines, PlayerPrefs, Resources, Application and Debug, with only
// the members that the game's scripts and the host call. Engine is the stand-in's own driver:
// the host gives it the scenes and runs its frames, as the Unity player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        /// <summary>
        /// Copies the object with its children and components; references and button listeners
        /// that point inside the original point at the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<object, object>();
            GameObject copy = Copy(original, copies);
            foreach (Component c in copies.Values.OfType<Component>())
                for (Type type = c.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(c);
                        if (value is UnityEvent e) field.SetValue(c, e.Remapped(copies));
                        else if (value != null && copies.ContainsKey(value)) field.SetValue(c, copies[value]);
                    }
            if (!Engine.building && copy.activeInHierarchy) Engine.Toggle(copy, true, true);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name);
            copy.active = original.active;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localScale = original.transform.localScale;
            for (int i = 1; i < original.components.Count; i++)
            {
                var component = (Component)original.components[i].MemberwiseClone();
                component.gameObject = copy;
                if (component is Behaviour b) b.awoken = b.started = false;
                copy.components.Add(component);
                copies[original.components[i]] = component;
            }
            foreach (Transform child in original.transform)
                Copy(child.gameObject, copies).transform.SetParent(copy.transform);
            return copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as GameObject) ?? ((Component)target).gameObject).kept = true;
        }

        /// <summary>The first component assignable to T on an active object of the loaded scene or of the kept ones.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in Engine.Components(true))
                if (c is T found) return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new RectTransform { gameObject = this });
            Engine.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (!Engine.building && activeInHierarchy && component is Behaviour b) Engine.Wake(b);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!Engine.building && was != activeInHierarchy) Engine.Toggle(this, value, true);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this); else Engine.roots.Add(gameObject);
        }

        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector3 eulerAngles;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName) { Engine.StartCoroutine(this, methodName); }
        public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }
        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>A disabled canvas hides what it holds.</summary>
    public class Canvas : Behaviour { }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static int Max(int a, int b) { return Math.Max(a, b); }
        // Half to even, as Unity's; adding zero turns -0 into 0, which Unity prints as "0".
        public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven) + 0f; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public enum RuntimePlatform { LinuxPlayer, OSXPlayer, IPhonePlayer }

    public static class Application
    {
        public static string version = "";
        public static bool runInBackground;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static void OpenURL(string url) { Debug.Log("Opening " + url); }
    }

    /// <summary>Kept in memory and, where the host names a file, loaded from it and saved on each change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static void UseFile(string path)
        {
            file = path;
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int split = line.IndexOf('=');
                    if (split > 0) values[line.Substring(0, split)] = line.Substring(split + 1);
                }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static string GetString(string key) { string value; return values.TryGetValue(key, out value) ? value : ""; }
        public static int GetInt(string key) { int value; int.TryParse(GetString(key), out value); return value; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (file == null) return;
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(file, lines);
        }
    }

    /// <summary>Loads from the Resources folder beside the program; null when missing.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0) return null;
            Object loaded = typeof(T) == typeof(Sprite) ? new Sprite() : (Object)new TextAsset { text = File.ReadAllText(files[0]) };
            loaded.name = Path.GetFileName(path);
            return loaded as T;
        }
    }

    public static class Social
    {
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        static readonly ILocalUser player = new LocalPlayer();

        public static ILocalUser localUser { get { return player; } }

        /// <summary>Keeps the best score of each leaderboard.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!scores.TryGetValue(board, out best) || score > best) scores[board] = score;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (var pair in scores) Debug.Log("Leaderboard " + pair.Key + ": " + pair.Value);
        }

        class LocalPlayer : ILocalUser
        {
            public void Authenticate(Action<bool> callback) { callback(true); }
        }
    }

    /// <summary>
    /// The stand-in's player loop: the build list, the loaded scene's objects and the kept ones,
    /// frames, coroutines and calls that come on a later frame.
    /// </summary>
    public static class Engine
    {
        public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool building;
        internal static int loadedLevel = -1, nextLevel = -1;
        static int frameCount;

        /// <summary>Runs the action at the start of a later frame than the one running or about to run.</summary>
        public static void Later(Action action) { later.Add(new KeyValuePair<int, Action>(frameCount + 1, action)); }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (var call in later.ToArray())
                if (call.Key <= frameCount && later.Remove(call)) call.Value();
            StartAll();
            foreach (Component c in Components(true))
                if (c is Behaviour b && b.enabled && b.started && c.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner.gameObject.activeInHierarchy) continue;
                r.wait -= Time.deltaTime;
                if (r.wait <= 0) Step(r);
            }
            frameCount++;
            if (nextLevel >= 0) Switch();
        }

        /// <summary>
        /// The old scene's objects are disabled and go, the kept ones stay; the new scene is built
        /// and woken, and started at once, still before its first Update, so that it shows started.
        /// </summary>
        static void Switch()
        {
            loadedLevel = nextLevel;
            nextLevel = -1;
            foreach (GameObject root in roots.ToArray())
                if (!root.kept)
                {
                    if (root.activeInHierarchy) Toggle(root, false, true);
                    roots.Remove(root);
                    Destroy(root);
                }
            var kept = new List<GameObject>(roots);
            building = true;
            scenes[loadedLevel].Value();
            building = false;
            foreach (GameObject root in roots.ToArray())
                if (!kept.Contains(root) && root.active) Toggle(root, true, true);
            StartAll();
        }

        static void Destroy(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            routines.RemoveAll(r => r.owner.gameObject == go);
            foreach (Transform child in go.transform.children) Destroy(child.gameObject);
        }

        static void StartAll()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component c in Components(true))
                    if (c is Behaviour b && b.enabled && b.awoken && !b.started && c.gameObject.activeInHierarchy)
                    {
                        b.started = any = true;
                        Call(b, "Start");
                    }
            }
        }

        /// <summary>Components in hierarchy order, of active objects only when asked.</summary>
        public static List<Component> Components(bool activeOnly)
        {
            var found = new List<Component>();
            foreach (GameObject root in roots.ToArray()) Collect(root, activeOnly, found);
            return found;
        }

        static void Collect(GameObject go, bool activeOnly, List<Component> found)
        {
            if (activeOnly && !go.active) return;
            found.AddRange(go.components);
            foreach (Transform child in go.transform) Collect(child.gameObject, activeOnly, found);
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled) Call(b, "OnEnable");
        }

        /// <summary>Enables or disables the behaviours that the object's activation reaches.</summary>
        internal static void Toggle(GameObject go, bool on, bool first)
        {
            if (!first && !go.active) return;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b)
                {
                    if (on) Wake(b);
                    else if (b.awoken && b.enabled) Call(b, "OnDisable");
                }
            foreach (Transform child in go.transform.children.ToArray()) Toggle(child.gameObject, on, false);
        }

        /// <summary>Calls a method without parameters by name, whatever its access, as Unity does.</summary>
        internal static object Call(object target, string name)
        {
            string key = target.GetType().FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type type = target.GetType(); type != null && method == null; type = type.BaseType)
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            try
            {
                return method == null ? null : method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public float wait;
        }

        internal static void StartCoroutine(MonoBehaviour owner, string name)
        {
            var r = new Routine { owner = owner, name = name, body = (IEnumerator)Call(owner, name) };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext()) routines.Remove(r);
            else r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The switch happens at the end of the frame; a scene not in the build list is an error.</summary>
        public static void LoadScene(string sceneName)
        {
            int index = Engine.scenes.FindIndex(s => s.Key == sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' is not in the build list and cannot be loaded");
            else Engine.nextLevel = index;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }

        /// <summary>A copy whose listeners on copied components call the copies.</summary>
        internal UnityEvent Remapped(Dictionary<object, object> copies)
        {
            var copy = new UnityEvent();
            foreach (UnityAction call in listeners)
                copy.listeners.Add(call.Target != null && copies.ContainsKey(call.Target)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), copies[call.Target], call.Method) : call);
            return copy;
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
