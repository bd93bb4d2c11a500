// Stand-in for the UnityEngine host (not Unity itself): the members the game's scripts call, working the
// way Unity runs them: GameObject hierarchy, life cycle, coroutines, scaled time, trigger contacts and
// Unity's null for destroyed objects. The host program drives it through PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Unity's null: a destroyed object equals null.
        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && Dead(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        internal Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = GameObject.CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList()) GameObject.Remap(pair.Value, map);
            clone.transform.SetParent(parent);
            GameObject.Activate(clone);
            return (T)map[original];
        }

        /// <summary>
        /// Destruction happens at once here and no OnDestroy or OnDisable is called; Unity delays
        /// the destruction until after the current frame's update loop and calls those methods.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); (c as MonoBehaviour)?.StopAllCoroutines(); }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            SceneManager.objects.Add(this);
        }

        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity, which calls them on the scripts
        /// of objects whose active state in the hierarchy changes.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (value) Activate(this);
            else if (was) foreach (var mb in GetComponentsInChildren<MonoBehaviour>(true)) mb.StopAllCoroutines();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Awaken();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool all)
        {
            if (!all && !go.activeInHierarchy) return;
            list.AddRange(go.components.OfType<T>());
            foreach (var child in go.transform.children.ToList()) Collect(child.gameObject, list, all);
        }

        /// <summary>Calls the named method on every script of this object, as Unity's SendMessage.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script defines is skipped silently here, while Unity's SendMessage
            // with default options logs an error when there is no receiver; the message also
            // reaches inactive objects here, which Unity does not do.
            foreach (var mb in components.OfType<MonoBehaviour>().ToList()) mb.Invoke(methodName, value);
        }

        // Awake runs once, when the object is first active in the hierarchy.
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                mb.Awaken();
                if (!go.activeInHierarchy) return;
            }
            foreach (var child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        internal void DestroyTree()
        {
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyTree();
            foreach (var c in components) { c.destroyed = true; (c as MonoBehaviour)?.StopAllCoroutines(); }
            transform.SetParent(null);
            destroyed = true;
            SceneManager.objects.Remove(this);
        }

        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf };
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localEulerAngles = src.transform.localEulerAngles;
            go.transform.localScale = src.transform.localScale;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components.Skip(1))
            {
                // MemberwiseClone copies every field, including private unserialized ones, and
                // shares any referenced object or array with the source; Unity's Instantiate
                // copies serialized fields only and leaves the others at their initial values.
                var copy = (Component)c.Copy();
                copy.gameObject = go;
                (copy as MonoBehaviour)?.ResetState();
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, map).transform.SetParent(go.transform);
            return go;
        }

        // References into the copied tree point at the copies, as Unity does for prefab instances.
        internal static void Remap(Object target, Dictionary<Object, Object> map)
        {
            // Only generic lists get fresh copies with remapped entries; an array field is left
            // pointing at the source's array and its original objects, while Unity remaps
            // references inside arrays too.
            if (!(target is Component) || target is Transform) return;
            for (Type t = target.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(target);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(target, mapped);
                    else if (v is IList list && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0]))
                    {
                        var copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (Object item in list) copy.Add(item != null && map.TryGetValue(item, out var m) ? m : item);
                        f.SetValue(target, copy);
                    }
                }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        /// <summary>
        /// Angles are kept as set, not brought into the 0 to 360 range that Unity gives when
        /// localEulerAngles is read.
        /// </summary>
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// The local position, rotation and scale are kept, so the world position can change;
        /// Unity's one-argument SetParent keeps the world position and adjusts the local values
        /// instead.
        /// </summary>
        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        /// <summary>
        /// The angles are added to localEulerAngles; Unity's Rotate composes the turn about the
        /// object's own axes, which can differ once more than one axis is involved.
        /// </summary>
        public void Rotate(float x, float y, float z) => localEulerAngles += new Vector3(x, y, z);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 p)
        {
            for (Transform t = this; t != null; t = t.parent)
                p = t.localPosition + Rotation(t.localEulerAngles, Vector3.Scale(t.localScale, p), 1);
            return p;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parent != null) p = parent.InverseTransformPoint(p);
            p = Rotation(localEulerAngles, p - localPosition, -1);
            return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        // Unity's order: z, then x, then y; sign -1 undoes it.
        static Vector3 Rotation(Vector3 e, Vector3 v, int sign)
        {
            if (sign > 0) return Turn(Turn(Turn(v, 2, e.z), 0, e.x), 1, e.y);
            return Turn(Turn(Turn(v, 1, -e.y), 0, -e.x), 2, -e.z);
        }

        static Vector3 Turn(Vector3 v, int axis, float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            switch (axis)
            {
                case 0: return new Vector3(v.x, (float)(v.y * c - v.z * s), (float)(v.y * s + v.z * c));
                case 1: return new Vector3((float)(v.x * c + v.z * s), v.y, (float)(-v.x * s + v.z * c));
                default: return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
            }
        }
    }

    /// <summary>
    /// Here RectTransform is a separate component beside the Transform; in Unity it derives from
    /// Transform and takes that Transform's place on the object.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal void ResetState() { awoken = started = false; routines = new List<Coroutine>(); }

        internal void Awaken()
        {
            if (awoken) return;
            awoken = true;
            Invoke("Awake", null);
        }

        internal void Invoke(string method, object arg)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            routines.Add(c);
            c.Resume();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in routines) c.done = true;
            routines.Clear();
        }

        internal void Forget(Coroutine c) => routines.Remove(c);
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int doneFrame = Time.frameCount + 1;
        public bool isDone => Time.frameCount >= doneFrame;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> ready;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
            running.Add(this);
        }

        internal void Resume()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); break; }
                if (!more) { stack.Pop(); continue; }
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w:
                        double at = Time.now + w.seconds;
                        ready = () => Time.now >= at - 1e-6;
                        return;
                    case Coroutine other: ready = () => other.done; return;
                    case AsyncOperation op: ready = () => op.isDone; return;
                    default:
                        int frame = Time.frameCount + 1;
                        ready = () => Time.frameCount >= frame;
                        return;
                }
            }
            done = true;
            owner.Forget(this);
        }

        internal static void Step()
        {
            foreach (var c in running.ToList())
                if (!c.done && c.ready()) c.Resume();
            running.RemoveAll(c => c.done);
        }
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Tick(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            now += deltaTime;
        }
    }

    /// <summary>The host's frame loop: physics contacts, Start, Update, coroutines, then tweens.</summary>
    public static class PlayerLoop
    {
        public const float frameTime = 1f / 60;

        public static void Advance(float seconds)
        {
            double frames = Math.Ceiling(seconds / frameTime - 1e-4);
            for (int i = 0; i < frames; i++) Frame(frameTime);
        }

        /// <summary>
        /// Only Start and Update are called here, with no FixedUpdate, LateUpdate or OnEnable step,
        /// and physics runs once per frame rather than on Unity's fixed timestep.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.Tick(dt);
            Physics.Step();
            var scripts = SceneManager.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
            foreach (var m in scripts.Where(m => !m.started).ToList())
            {
                if (!m.gameObject.activeInHierarchy) continue;
                m.started = true;
                m.Invoke("Start", null);
            }
            foreach (var m in scripts) if (m.started && m.gameObject.activeInHierarchy && !m.destroyed) m.Invoke("Update", null);
            Coroutine.Step();
            DG.Tweening.DOTween.Step(Time.deltaTime);
            Input.EndFrame();
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    /// <summary>Trigger contacts: overlapping sphere colliders get OnTriggerEnter once when they start touching.</summary>
    public static class Physics
    {
        static readonly HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        /// <summary>
        /// Unlike Unity, a trigger contact needs no Rigidbody on either object, and there is no
        /// OnTriggerStay or OnTriggerExit.
        /// </summary>
        internal static void Step()
        {
            var all = SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<SphereCollider>()).ToList();
            var centers = all.Select(c => c.transform.TransformPoint(c.center)).ToList();
            var radii = all.Select(c => c.radius * Max(c.transform.lossyScale)).ToList();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    SphereCollider a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if ((centers[i] - centers[j]).magnitude >= radii[i] + radii[j]) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static float Max(Vector3 s) => Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color Lerp(Color x, Color y, float t) =>
            new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
    }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogError(object message) => Write(message, LogType.Error);
        public static void LogException(Exception e) => Write(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace);

        static void Write(object message, LogType type, string stack = "")
        {
            Console.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + message);
            Application.Log(message?.ToString(), stack, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Log(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
        /// <summary>
        /// Setting this has no effect here; PlayerLoop.Advance always steps frames of frameTime.
        /// </summary>
        public static int targetFrameRate;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath => Path.Combine(AppContext.BaseDirectory, "PersistentData");
    }

    /// <summary>Kept in one JSON file, so values survive a restart of the program.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> values;

        public static string path { get => file; set { file = value; values = null; } }

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() { Values.Clear(); Save(); }

        /// <summary>
        /// Values reach the file only through Save or DeleteAll; Unity also writes PlayerPrefs when
        /// the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, System.Text.Json.JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>The assets the host registers stand in for a Resources folder.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) => assets[path] = asset;
        public static Object Load(string path) => assets.TryGetValue(path, out var a) ? a : null;
    }

    /// <summary>Mouse state that the host sets for the coming frame.</summary>
    public static class Input
    {
        static bool button;
        static float axisX;
        public static void Drag(float dx) { button = true; axisX = dx; }
        internal static void EndFrame() { button = false; axisX = 0; }
        public static bool GetMouseButton(int index) => index == 0 && button;
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? axisX : 0;
    }

    public static class Handheld
    {
        public static int vibrateCount;
        public static void Vibrate()
        {
            vibrateCount++;
            Console.WriteLine("[Device] vibrate");
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class MeshRenderer : Component
    {
        Material shared;
        bool own;
        // Like Unity, reading material gives this renderer its own copy of the assigned one.
        public Material material
        {
            // The copy keeps the source's name, whereas Unity appends " (Instance)" to the name of
            // a material created this way.
            get { if (!own && shared != null) { shared = new Material(shared); own = true; } return shared; }
            set { shared = value; own = false; }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("[Audio] " + oneShot);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once set, while in Unity a non-looping system stops playing after
        /// its duration.
        /// </summary>
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The one loaded scene: every live GameObject.</summary>
    public static class SceneManager
    {
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>Destroys every object, running coroutine and tween, as unloading the scene does.</summary>
        public static void UnloadAll()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) Object.Destroy(go);
            Coroutine.running.Clear();
            DG.Tweening.DOTween.KillAll();
        }
    }
}
