// Stand-in for UnityEngine (the Unity engine's scripting API): plain versions of only the members
// that src/ calls. Objects, components, transforms, coroutines, time, input, resources, JSON, scenes,
// the animator and the math types. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
        public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    /// <summary>Holds Euler angles only: the scripts build rotations from angles and read them back.</summary>
    public struct Quaternion
    {
        Vector3 euler;
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        public Vector3 eulerAngles => euler;
    }

    public struct Matrix4x4 { }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color green => new Color(0, 1, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color HSVToRGB(float h, float s, float v)
        {
            float c = v * s, hp = h * 6 % 6, x = c * (1 - Math.Abs(hp % 2 - 1)), m = v - c;
            var t = hp < 1 ? (c, x, 0f) : hp < 2 ? (x, c, 0f) : hp < 3 ? (0f, c, x) : hp < 4 ? (0f, x, c) : hp < 5 ? (x, 0f, c) : (c, 0f, x);
            return new Color(t.Item1 + m, t.Item2 + m, t.Item3 + m);
        }
        public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public override string ToString() => value.ToString();
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int i) => Math.Abs(i);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with a fixed value, so every run draws the same numbers, whereas Unity seeds its
        /// generator afresh at each start. The float Range here never returns max; Unity's float
        /// Range can return it.
        /// </summary>
        internal static System.Random rng = new System.Random(1);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    }

    public static class Debug
    {
        static string last;
        /// <summary>Prints the message; a repeat of the line just printed is collapsed, as the console can.</summary>
        public static void Log(object message)
        {
            string s = message == null ? "Null" : message.ToString();
            if (s != last) Console.WriteLine(s);
            last = s;
        }
    }

    public static class Time
    {
        public const float fixedDeltaTime = 0.02f;
        public static float time => (float)Engine.time;
        public static float timeScale = 1;
        /// <summary>
        /// Every frame counts as one fixed 0.02 s step scaled by timeScale, so deltaTime is 0.02 at
        /// timeScale 1; Unity's deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => fixedDeltaTime * timeScale;
        public static float unscaledDeltaTime => fixedDeltaTime;
    }

    public enum KeyCode { A, W, Space, UpArrow }
    public enum ForceMode2D { Force, Impulse }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly List<(KeyCode key, bool press)> queued = new List<(KeyCode, bool)>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Always 0 here; Unity returns the named input axis's current value.
        /// </summary>
        public static float GetAxis(string axisName) => 0;

        /// <summary>Host: the key goes down or up at the start of the next frame.</summary>
        public static void Queue(KeyCode key, bool press) => queued.Add((key, press));

        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            foreach (var (key, press) in queued)
            {
                if (press && held.Add(key)) down.Add(key);
                if (!press && held.Remove(key)) up.Add(key);
            }
            queued.Clear();
        }
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address instead of opening it in a browser as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Gizmos
    {
        public static Matrix4x4 matrix;
        public static Color color;
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class Object
    {
        static int ids;
        internal readonly int id = ++ids;
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && IsNull(this);
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live<T>().ToArray();

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Instantiate(original);
            Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, typeof(Transform)) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = (Transform)Attach(Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            Engine.roots.Add(this);
            foreach (Type t in types)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.AwakeTree(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.MakeFields(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (Engine.IsLive(this) && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.destroyed) return t; return default; }
        public T[] GetComponents<T>() => components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray();
        public T GetComponentInChildren<T>()
        {
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (Transform child in transform.children)
                if (child.gameObject.active && (t = child.gameObject.GetComponentInChildren<T>()) != null) return t;
            return default;
        }

        /// <summary>Calls the method on every component of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool found = false;
            foreach (var c in components.ToArray())
                if (!c.destroyed) found |= Engine.Message(c, methodName, value == null ? null : new[] { value });
            if (!found) Console.WriteLine($"SendMessage {methodName} has no receiver! ({name})");
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.LiveObjects()) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal bool awoken, started;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal IEnumerator root;
        internal double waitUntil = -1;
        internal int waitFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs to the first yield at once.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine) { foreach (var c in coroutines) if (c.root == routine) c.done = true; }
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; }

        internal void StepCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || destroyed) continue;
                if (c.waitUntil >= 0 ? Engine.time + 1e-6 >= c.waitUntil : Engine.frame >= c.waitFrame) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        void Advance(Coroutine c)
        {
            c.waitUntil = -1;
            while (c.stack.Count > 0 && !c.done && !destroyed)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e); c.done = true; return; }
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.waitUntil = Engine.time + w.seconds;
                else c.waitFrame = Engine.frame + 1;
                return;
            }
            c.done = true;
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;
        /// <summary>
        /// Always the all-zero matrix here; Unity returns the transform's real local-to-world
        /// matrix.
        /// </summary>
        public Matrix4x4 localToWorldMatrix => default;

        /// <summary>
        /// Only adds up the positions along the parent chain and ignores parent rotation and scale,
        /// which Unity applies when it converts between local and world position.
        /// </summary>
        public Vector3 position
        {
            get => parentT != null ? parentT.position + localPosition : localPosition;
            set => localPosition = parentT != null ? value - parentT.position : value;
        }

        public Transform parent { get => parentT; set => SetParent(value); }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentT != null) parentT.children.Remove(this); else Engine.roots.Remove(gameObject);
            parentT = p;
            if (p != null) p.children.Add(this); else Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            if (Engine.IsLive(gameObject) && gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentT != null ? parentT.children.IndexOf(this) : Engine.roots.IndexOf(gameObject);
        public void SetSiblingIndex(int index)
        {
            // Uses the parent's child list only; Unity also reorders root objects, which here have
            // no parentT.
            var list = parentT.children;
            list.Remove(this);
            list.Insert(Math.Min(index, list.Count), this);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.Find(c => c.name == part)) == null) return null;
            return t;
        }
        public Transform FindChild(string path) => Find(path);

        public void Translate(Vector3 translation) => localPosition = localPosition + translation;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Plays nothing in this stub.
        /// </summary>
        public void Play() { }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 16f / 9;
        /// <summary>Maps the camera's view to 0..1 on each axis.</summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    /// <summary>
    /// Plays named states. Clips are not here, so the host gives each animator its entry state and a
    /// table of state → animation-event methods: the frame after such a state is played, the methods
    /// are sent to this object and the animator goes back to its entry state. The controller's
    /// transitions are a table of bool → state: the bool set true plays the state, set false goes
    /// back from it to the entry state. state and bools are public for the host's show.
    /// </summary>
    public class Animator : Behaviour
    {
        public string entry;
        public Dictionary<string, string[]> events = new Dictionary<string, string[]>();
        public Dictionary<string, string> transitions = new Dictionary<string, string>();
        public float speed = 1;
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string state;
        int playedFrame;
        bool pending;

        void Start() { if (entry != null) Play(entry); }

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        /// <summary>
        /// layer and normalizedTime are ignored, and a state that is already playing is never
        /// restarted; in Unity an explicit normalizedTime restarts the state from that point.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (stateName == state) return;
            state = stateName;
            pending = events.ContainsKey(stateName);
            playedFrame = Engine.frame;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (!transitions.TryGetValue(name, out string to)) return;
            if (value) Play(to);
            else if (state == to) Play(entry);
        }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;

        internal void FireEvents()
        {
            if (!pending || playedFrame >= Engine.frame || !enabled || speed <= 0) return;
            pending = false;
            string played = state;
            foreach (string method in events[played]) if (!destroyed) gameObject.SendMessage(method);
            if (state == played && played != entry) state = entry;
        }
    }

    public static class Resources
    {
        /// <summary>Host: the prefabs, by the path the scripts load them under.</summary>
        public static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (prefabs.TryGetValue(path, out Object o)) return systemTypeInstance.IsInstanceOfType(o) ? o : null;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file))
                return new TextAsset(File.ReadAllText(file)) { name = path };
            return null;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with IncludeFields reads and writes public fields and public properties
        /// but no private fields; Unity's JsonUtility handles public and SerializeField fields and
        /// skips properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static object FromJson(string json, Type type) => JsonSerializer.Deserialize(json, type, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene's objects go and the host builds the named scene.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
