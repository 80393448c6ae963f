// Stand-in for the Unity engine (UnityEngine and its UI, Audio, SceneManagement and Events parts), not the
// real one: written from the calls in src/, example/ and tests/, with only the members they use. The player
// loop that a host drives is Engine, in Engine.cs beside this file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 d = target - current;
            float distance = d.magnitude;
            return distance <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / distance);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float half = degrees * Mathf.Deg2Rad / 2, s = MathF.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI, Deg2Rad = MathF.PI / 180;
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);

        /// <summary>The maximum is excluded; a minimum above the maximum takes the two the other way round.</summary>
        public static int Range(int minInclusive, int maxExclusive) => rng.Next(Math.Min(minInclusive, maxExclusive), Math.Max(minInclusive, maxExclusive));
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>Set by the host before a frame; the one-frame sets are cleared after each frame.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static Vector3 mousePosition;

        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws ArgumentException
        /// for an axis not set up in the Input Manager.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        /// <summary>
        /// An unknown button name is likewise just false here, where Unity throws.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);

        internal static void EndFrame()
        {
            buttonsDown.Clear();
            keysDown.Clear();
            keysUp.Clear();
            mouseButtonsDown.Clear();
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color yellow => new Color(1, 1, 0);
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    public static class Screen
    {
        public static Resolution[] resolutions =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 144 },
        };
        public static Resolution currentResolution { get; private set; } = resolutions[1];
        public static bool fullScreen = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The mode changes at once here, while Unity applies a new resolution when the current
            // frame ends.
            currentResolution = new Resolution { width = width, height = height, refreshRate = currentResolution.refreshRate };
            fullScreen = fullscreen;
        }
    }

    /// <summary>Kept in memory only.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static int GetInt(string key) => prefs.TryGetValue(key, out object value) ? (int)value : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out object value) ? (float)value : 0;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Quit here only raises quitting and the program runs on, unlike a built Unity player,
        /// which shuts down.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);

        /// <summary>Takes the object and its children out of the scene at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        bool active = true;

        /// <summary>Joins the scene.</summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool join)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (join)
            {
                inScene = true;
                Engine.objects.Add(this);
            }
        }

        public bool activeSelf => active;
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>On an object in the scene, a new behaviour gets Awake at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // Awake is sent here even on an inactive object and no OnEnable follows, unlike Unity,
            // which delays Awake until the object is active and then also calls OnEnable.
            if (inScene && component is MonoBehaviour behaviour)
                behaviour.Send("Awake");
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        /// <summary>Calls the method of that name that the script declares, if it has one.</summary>
        internal object Send(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    /// <summary>A child follows its parent: position = parent's position + parent's rotation × localPosition.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position and rotation; a child of an object outside the scene leaves it.</summary>
        public void SetParent(Transform p)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
            if (p != null && !p.gameObject.inScene && gameObject.inScene)
            {
                gameObject.inScene = false;
                Engine.objects.Remove(gameObject);
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>
        /// The body jumps at once here, unlike Unity, which moves it during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Maps the pixels of Screen.currentResolution onto the orthographic view around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Resolution screen = Screen.currentResolution;
            Vector3 centre = transform.position;
            return new Vector3(
                centre.x + (position.x / screen.width * 2 - 1) * orthographicSize * screen.width / screen.height,
                centre.y + (position.y / screen.height * 2 - 1) * orthographicSize,
                position.z);
        }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true for good here; in Unity it turns false once the clip ends or is
        /// stopped.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        /// <summary>
        /// Any name is stored here, while Unity sets only parameters the controller defines and
        /// warns about others.
        /// </summary>
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Text : MonoBehaviour
    {
        public string text;
        public Color color;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    /// <summary>Holds its options as text.</summary>
    public class Dropdown : MonoBehaviour
    {
        public readonly List<string> options = new List<string>();
        public int value;
        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options);
        /// <summary>
        /// Does nothing here; Unity redraws the caption to show the selected option.
        /// </summary>
        public void RefreshShownValue() { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// Always stores and gives true here, while Unity gives false for a name that is not an
        /// exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            floats[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => floats.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active;

        /// <summary>Destroys the scene's objects at once and makes the named scene the active one.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Unload();
            active = sceneName;
        }

        public static Scene GetActiveScene() => new Scene { name = active };
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}
