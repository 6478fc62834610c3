// Stand-in for the Unity engine (UnityEngine): only the types and members that the game's scripts
// call, and Engine, the host's side (load a scene, step frames), following the engine rules in
// ../shared/DESIGN.md. It draws nothing. Parents carry their children's positions, not their
// rotation or scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public record struct Vector4(float x, float y, float z, float w);

    public record struct Quaternion(Vector3 eulerAngles);

    public record struct Color(float r, float g, float b, float a = 1)
    {
        public static Color white => new(1, 1, 1);
        public static Color red => new(1, 0, 0);
        public static Color green => new(0, 1, 0);
        public static Color yellow => new(1, 0.92f, 0.016f);
        public static implicit operator Color(Vector4 v) => new(v.x, v.y, v.z, v.w);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static float value => (float)random.NextDouble();
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;
        /// <summary>
        /// The result is below max and never equal to it, unlike Unity's float Range, which can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Every frame lasts exactly 1/60 s times timeScale here, whereas Unity measures the real
        /// time of the last frame.
        /// </summary>
        public static float deltaTime => Engine.FrameStep * timeScale;
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode { None, Escape }

    /// <summary>The host sets these for one frame; Engine.Step clears them.</summary>
    public static class Input
    {
        public static KeyCode keyDown;
        public static bool mouseDown, mouseUp;
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 here, while Unity reports the real window or device
        /// screen.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Application
    {
        public static string dataPath => AppContext.BaseDirectory;
        /// <summary>
        /// The new scene is built and started within this call here, whereas Unity finishes a scene
        /// load on a later frame.
        /// </summary>
        public static void LoadLevel(int index) => Engine.LoadScene(index);
        public static void Quit() => Engine.quit = true;
        public static void OpenURL(string url) => Engine.Print("open " + url);
    }

    /// <summary>Kept in memory for the program's run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new();
        public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(Application.dataPath, "Resources", path + ".json");
            // Only a .json file beside the program is read, and only as a TextAsset; any other T
            // gives null, unlike Unity, which loads built Resources assets of any type.
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
        /// <summary>
        /// The object is destroyed at once and must be a GameObject, since a component fails the
        /// cast; Unity accepts any Object and destroys it at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        public static T FindObjectOfType<T>() where T : Object => Engine.All<T>().FirstOrDefault() ?? Engine.assets.OfType<T>().FirstOrDefault();
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var asset = new T();
            Engine.assets.Add(asset);
            return asset;
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text; }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool kept;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.roots.Add(transform);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            if (!Engine.loading && activeInHierarchy && component is MonoBehaviour behaviour) Engine.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            // Going inactive sends no OnDisable here and only stops the tree's coroutines, unlike
            // Unity, which calls OnDisable on each enabled script.
            if (was != activeInHierarchy && !Engine.loading) Engine.Activated(this, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => Engine.Tree(gameObject).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new();
        Vector3 euler;
        public Vector3 localPosition;
        public Vector3 localScale = new(1, 1, 1);
        public Transform parent => parentTransform;
        public int childCount => children.Count;
        internal List<Transform> siblings => parent is null ? Engine.roots : parent.children;

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }
        public Vector3 eulerAngles { get => euler; set => euler = value with { z = (value.z % 360 + 360) % 360 }; }
        public Quaternion rotation { get => new(euler); set => eulerAngles = value.eulerAngles; }
        public Vector3 up => new(-MathF.Sin(euler.z * MathF.PI / 180), MathF.Cos(euler.z * MathF.PI / 180), 0);
        public Vector3 forward => new(0, 0, 1);

        public void Rotate(Vector3 eulers) => eulerAngles = euler + eulers;

        public void Translate(Vector3 translation)
        {
            var right = new Vector3(up.y, -up.x, 0);
            // Only x and y are used, so translation.z is dropped.
            position += right * translation.x + up * translation.y;
        }

        public void SetParent(Transform newParent)
        {
            var world = position;
            siblings.Remove(this);
            parentTransform = newParent;
            siblings.Add(this);
            position = world;
        }

        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => siblings.IndexOf(this);
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled sends no OnEnable or OnDisable here, unlike Unity; it only decides
        /// whether Start, Update and trigger checks happen.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wake;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        public static void print(object message) => Engine.Print(message?.ToString());
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void StopAllCoroutines() => Engine.coroutines.ForEach(c => c.done |= ReferenceEquals(c.owner, this));
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// This returns the first active Camera of any tag, while Unity's Camera.main looks for the
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.All<Camera>().FirstOrDefault();
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public string trigger;
        /// <summary>
        /// Only the last trigger name is recorded; no state changes or animation plays.
        /// </summary>
        public void SetTrigger(string name) => trigger = name;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>The speaker: Play prints the clip's name.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Engine.Print("sound " + clip?.name);
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    /// <summary>
    /// The host's side of the engine: scenes (built in code by the host), the frame loop, the
    /// messages sent by name, coroutines, Invoke and trigger contacts, and the lines printed.
    /// </summary>
    public static class Engine
    {
        public const float FrameStep = 1f / 60;
        public static readonly Dictionary<int, Action> scenes = new();
        public static readonly List<string> log = new();
        public static bool quit;
        internal static bool loading;
        internal static double now;
        internal static readonly List<Transform> roots = new();
        internal static readonly List<ScriptableObject> assets = new();
        internal static readonly List<Coroutine> coroutines = new();
        internal static readonly List<(MonoBehaviour behaviour, string method, double time)> invokes = new();
        static readonly List<Action> nextFrame = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static void Print(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>A fresh start of the program: nothing loaded, time at 0; saved prefs stay.</summary>
        public static void Boot()
        {
            roots.ToList().ForEach(t => Destroy(t.gameObject));
            assets.ForEach(a => a.destroyed = true);
            assets.Clear(); coroutines.Clear(); invokes.Clear(); nextFrame.Clear(); touching.Clear(); log.Clear();
            now = 0;
            Time.timeScale = 1;
            quit = false;
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new();
        }

        /// <summary>Destroys all but the kept objects, builds the scene, then wakes and starts it.</summary>
        public static void LoadScene(int index)
        {
            roots.Where(t => !t.gameObject.kept).ToList().ForEach(t => Destroy(t.gameObject));
            var old = roots.ToList();
            loading = true;
            scenes[index]();
            loading = false;
            foreach (var root in roots.Except(old).ToList())
                if (root.gameObject.activeSelf) Activated(root.gameObject, true);
            StartPending();
        }

        public static void Step()
        {
            now += Time.deltaTime;
            nextFrame.ToList().ForEach(action => { nextFrame.Remove(action); action(); });
            StartPending();
            foreach (var b in Behaviours()) if (b.started && b.enabled && Live(b)) Send(b, "Update");
            foreach (var c in coroutines.ToList()) if (!c.done && c.wake <= now + 1e-6) Resume(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var call in invokes.Where(i => i.time <= now + 1e-6).ToList())
            {
                invokes.Remove(call);
                if (!call.behaviour.destroyed) Send(call.behaviour, call.method);
            }
            // Contacts are checked once per frame, after Update, coroutines and Invoke calls,
            // whereas Unity runs physics and OnTriggerEnter2D before Update, at the fixed step.
            Triggers();
            Input.keyDown = KeyCode.None;
            Input.mouseDown = Input.mouseUp = false;
        }

        /// <summary>Runs an action at the start of the next frame (an ad SDK's loads).</summary>
        public static void Later(Action action) => nextFrame.Add(action);

        /// <summary>The components of type T on active objects, in hierarchy order.</summary>
        public static IEnumerable<T> All<T>() => roots.ToList().SelectMany(t => Tree(t.gameObject)).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());

        internal static IEnumerable<GameObject> Tree(GameObject root) => root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)).Prepend(root);

        static List<MonoBehaviour> Behaviours() => roots.ToList().SelectMany(t => Tree(t.gameObject)).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

        static void Send(MonoBehaviour b, string message, params object[] args) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awake) { b.awake = true; Send(b, "Awake"); }
            if (b.enabled && Live(b)) Send(b, "OnEnable");
        }

        /// <summary>An object became active (Awake, OnEnable) or inactive (its coroutines stop), with its children.</summary>
        internal static void Activated(GameObject g, bool active)
        {
            if (!active)
            {
                var owners = Tree(g).SelectMany(o => o.components).ToHashSet();
                coroutines.ForEach(c => c.done |= owners.Contains(c.owner));
                return;
            }
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                if (Live(b)) Wake(b);
            foreach (var child in g.transform.children.ToList())
                if (child.gameObject.activeSelf && Live(child)) Activated(child.gameObject, true);
        }

        static void StartPending()
        {
            foreach (var b in Behaviours())
                if (!b.started && b.enabled && Live(b)) { b.started = true; Send(b, "Start"); }
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy) return null;
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            if (!c.routine.MoveNext()) c.done = true;
            else c.wake = now + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
        }

        static void Triggers()
        {
            var colliders = All<CircleCollider2D>().Where(c => c.enabled).ToList();
            var contacts = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (!Live(a) || !Live(b)) continue;
                    var d = a.transform.position - b.transform.position;
                    var reach = a.radius * a.transform.localScale.x + b.radius * b.transform.localScale.x;
                    // Any two enabled circle colliders that overlap send OnTriggerEnter2D here,
                    // while Unity also needs a trigger collider and a Rigidbody2D; no
                    // OnTriggerExit2D or OnTriggerStay2D is sent.
                    if (d.x * d.x + d.y * d.y >= reach * reach) continue;
                    contacts.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", b);
                    if (Live(b)) foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnTriggerEnter2D", a);
                }
            touching = contacts;
        }

        internal static void Destroy(GameObject g)
        {
            foreach (var o in Tree(g))
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            Activated(g, false);
            g.transform.siblings.Remove(g.transform);
        }

        /// <summary>Instantiate: a deep copy of the tree; references inside it point into the copy.</summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Copy(original, null, map);
            foreach (var (from, to) in map)
                if (from is Behaviour b) { ((Behaviour)to).enabled = b.enabled; CopyFields(b, to, map); }
                else if (from is Component and not Transform) CopyFields(from, to, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf && !loading) Activated(copy, true);
            return copy;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(g.name, g.transform.GetType()) { activeSelf = g.activeSelf };
            if (parent is not null) copy.transform.SetParent(parent);
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.eulerAngles = g.transform.eulerAngles;
            copy.transform.localScale = g.transform.localScale;
            map[g] = copy;
            map[g.transform] = copy.transform;
            foreach (var c in g.components.Skip(1))
            {
                var k = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(k);
                map[c] = k;
            }
            g.transform.children.ForEach(child => Copy(child.gameObject, copy.transform, map));
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Map(f.GetValue(from), map));
        }

        /// <summary>Objects of the tree map to their copies, [Serializable] classes are copied by value, assets are shared.</summary>
        static object Map(object value, Dictionary<object, object> map)
        {
            if (value is null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            var type = value.GetType();
            if (value is Object || value is string || type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            var clone = RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, clone, map);
            return clone;
        }
    }
}
