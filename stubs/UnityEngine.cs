// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.SceneManagement): only the members
// that src/ and the host call. It runs the scripts' life cycle, coroutines, Invoke and scenes in frames that
// the host steps (EngineLoop, the stand-in's own); it renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj) => EngineLoop.destroyed.Add(obj);

        /// <summary>Copies the object with its children and components, field by field; references inside the copied tree point to their copies.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasLoading = EngineLoop.loading;
            EngineLoop.loading = true;
            var copy = Copy(source, map);
            copy.name = source.name + "(Clone)";
            Object Remap(Object o) => o != null && map.TryGetValue(o, out var m) ? m : o;
            foreach (var (from, to) in map.Where(p => p.Key is Component))
                for (var type = from.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsDefined(typeof(NonSerializedAttribute))))
                    {
                        var value = field.GetValue(from);
                        field.SetValue(to, value is UnityEvent e ? e.CopyFor(Remap) : value is Object o ? Remap(o) : value);
                    }
            EngineLoop.loading = wasLoading;
            EngineLoop.Activate(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Skip(1)) map[component] = copy.AddComponent(component.GetType());
            foreach (var child in source.transform.children) Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object joins the open scene at its root.</summary>
        public GameObject(string name)
        {
            this.name = name;
            // Unity gives a new GameObject a plain Transform; here every object gets a
            // RectTransform.
            AddComponent<RectTransform>();
            EngineLoop.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && EngineLoop.roots.Contains(transform.root.gameObject);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            EngineLoop.Activate(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity's default GetComponentInChildren skips inactive objects; this searches the whole
        /// tree, inactive ones too.
        /// </summary>
        public T GetComponentInChildren<T>() => EngineLoop.Tree(this).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            if (!value) EngineLoop.Deactivate(this);
            activeSelf = value;
            EngineLoop.Activate(this);
        }

        public static GameObject Find(string name) => EngineLoop.All().FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineLoop.All().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        [NonSerialized] internal bool awoken, live, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            var running = new Routine { owner = this, steps = routine };
            EngineLoop.routines.Add(running);
            running.Advance();
        }

        public void Invoke(string methodName, float time) => StartCoroutine(CallLater(methodName, time));

        IEnumerator CallLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            EngineLoop.Call(this, methodName);
        }
    }

    public class Transform : Component
    {
        [NonSerialized] public Transform parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public int childCount => children.Count;
        public Transform root => parent == null ? this : parent.root;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parent == null) EngineLoop.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = newParent;
            if (parent == null) EngineLoop.roots.Add(gameObject); else parent.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, anchoredPosition;
        /// <summary>
        /// Always sizeDelta centred on the object; Unity derives rect from anchors and pivot as
        /// well.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float xMax => x + width;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color black => new Color(0, 0, 0, 1);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1f;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        /// <summary>
        /// Written to standard error; Unity writes to its console and log.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public enum KeyCode { Escape, ScrollLock }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen = true;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host stops when it is.</summary>
        public static bool quitRequested;
        /// <summary>
        /// Only sets the flag that the host checks; a Unity player quits.
        /// </summary>
        public static void Quit() => quitRequested = true;
        /// <summary>
        /// Logs the URL and opens nothing, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Ints only, kept in memory and lost when the process ends; Unity stores PlayerPrefs on
        /// disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public class TextAsset : Object
    {
        public readonly string text;
        public TextAsset(string text) { this.text = text; }
    }

    public class Sprite : Object { }

    public class ScriptableObject : Object { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set, for the host's screen.</summary>
        public string trigger;
        /// <summary>
        /// Only records the name; no animation plays, unlike Unity.
        /// </summary>
        public void SetTrigger(string name) => trigger = name;
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        int resumeFrame;
        float resumeAt;
        public bool Due => resumeFrame <= EngineLoop.frame && resumeAt <= Time.time;

        public void Advance()
        {
            bool more = false;
            // A coroutine stops here only when its object is destroyed; in Unity, deactivating the
            // object stops its coroutines too.
            if (!owner.gameObject.destroyed) EngineLoop.Try(() => more = steps.MoveNext());
            if (!more) { EngineLoop.routines.Remove(this); return; }
            resumeFrame = EngineLoop.frame + 1;
            resumeAt = steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }
    }

    /// <summary>The stand-in's own frame loop, which the host steps: Start, Update, coroutines and Invoke, then the end of the frame.</summary>
    public static class EngineLoop
    {
        public const float step = 0.02f;
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static bool loading;
        internal static int frame;

        /// <summary>Every object of the open scene, depth first.</summary>
        public static List<GameObject> All() => roots.ToList().SelectMany(Tree).ToList();

        internal static IEnumerable<GameObject> Tree(GameObject go) => go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)).Prepend(go);

        /// <summary>The key counts as pressed down in the next frame.</summary>
        public static void Press(KeyCode key) => Input.pressed.Add(key);

        public static void Step()
        {
            frame++;
            // Each frame is a fixed 0.02 s times timeScale; Unity measures the real frame time.
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            var running = All().SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.live && b.enabled).ToList();
            foreach (var b in running.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in running.Where(b => b.live && b.enabled)) Call(b, "Update");
            foreach (var r in routines.ToList().Where(r => r.Due)) r.Advance();
            foreach (var o in destroyed.ToList()) Remove(o);
            destroyed.Clear();
            Input.pressed.Clear();
            if (SceneManager.pending >= 0) Open(SceneManager.pending);
        }

        static void Remove(Object obj)
        {
            if (obj is Component component) { component.gameObject.components.Remove(component); return; }
            var go = (GameObject)obj;
            if (go.destroyed) return;
            Deactivate(go);
            foreach (var g in Tree(go)) g.destroyed = true;
            if (go.transform.parent == null) roots.Remove(go); else go.transform.parent.children.Remove(go.transform);
        }

        static void Open(int index)
        {
            foreach (var go in roots.ToList()) Remove(go);
            SceneManager.active = index;
            SceneManager.pending = -1;
            loading = true;
            try { SceneManager.scenes[index].build(); }
            finally { loading = false; }
            foreach (var go in roots.ToList()) Activate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (loading || !go.inScene) return;
            foreach (var b in Tree(go).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().ToList())
            {
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (b.enabled && !b.live) { b.live = true; Call(b, "OnEnable"); }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var b in Tree(go).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.live).ToList()) { b.live = false; Call(b, "OnDisable"); }
        }

        /// <summary>Calls a method by name, private too, as Unity calls a script's messages, Invoke and an On Click entry.</summary>
        internal static void Call(object target, string method, params object[] args)
        {
            var found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Array.ConvertAll(args, a => a.GetType()), null);
            if (found != null) Try(() => found.Invoke(target, args));
        }

        /// <summary>An exception from a script is written to the log and the frame goes on.</summary>
        internal static void Try(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.Log((e is TargetInvocationException t ? t.InnerException : e).ToString()); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int active = -1, pending = -1;

        /// <summary>The host's scenes in build order, each a name and the code that builds it.</summary>
        public static void Register(params (string name, Action build)[] buildOrder) => scenes = buildOrder.ToList();

        /// <summary>
        /// An unknown name gives -1, so nothing loads and nothing is logged; Unity logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) => pending = scenes.FindIndex(s => s.name == sceneName);

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { name = scenes[active].name, buildIndex = active };
    }
}
