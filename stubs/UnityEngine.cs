// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, plus the
// few a host needs. Nothing is rendered; colliders are hit by a screen rectangle. Frame.cs runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool dead => destroyed;

        public static void Destroy(Object obj) { Frame.destroying.Add(obj); }

        /// <summary>
        /// Takes only a GameObject, and a Component throws an invalid cast here, unlike Unity,
        /// which keeps a component's whole GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).kept = true; }

        static bool Gone(Object o) { return (object)o == null || o.dead; }

        public static implicit operator bool(Object o) { return !Gone(o); }

        public static bool operator ==(Object a, Object b) { return Gone(a) ? Gone(b) : (object)a == (object)b; }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
    }

    public class GameObject : Object
    {
        public readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Frame.roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag and sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        /// <summary>
        /// No Awake is called here, unlike Unity, which calls it on a component added to an active
        /// object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Matches the exact name only; Unity also accepts a slash-separated path.
        /// </summary>
        public static GameObject Find(string name) { return Frame.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        public static GameObject FindGameObjectWithTag(string tag) { return Frame.All().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool dead => gameObject.destroyed;

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform == null) Frame.roots.Remove(gameObject); else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null) Frame.roots.Add(gameObject); else value.children.Add(this);
            }
        }

        public Transform root => parent == null ? this : parent.root;

        /// <summary>
        /// Looks only at direct children by exact name; Unity's Transform.Find also follows a
        /// slash-separated path.
        /// </summary>
        public Transform Find(string name) { return children.Find(c => c.gameObject.name == name); }

        public Transform FindChild(string name) { return Find(name); }

        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
    }

    public class Camera : Component
    {
        public static Camera main => Frame.All().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// Passes the screen position through unchanged, unlike Unity, which projects it through
        /// the camera into world space.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, new Vector3(0, 0, 1)); }
    }

    public class Collider : Component
    {
        // Stand-in only: where on screen this collider can be hit, since nothing is rendered.
        public Rect screenRect;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Ignores direction and distance and tests the origin against each active collider's
        /// screenRect, taking the first in tree order; Unity casts the ray into its 3D physics
        /// scene.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit
            {
                collider = Frame.All().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>())
                    .FirstOrDefault(c => c != null && c.screenRect.Contains(ray.origin))
            };
            return hitInfo.collider != null;
        }
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class GUITexture : Component
    {
        public Texture texture;
        public Rect pixelInset;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum KeyCode { None, Escape }

    public enum RuntimePlatform { WindowsPlayer, Android }

    public static class Input
    {
        // Set by the host for one frame.
        public static Vector3 mousePosition;
        public static bool mouseDown;
        public static KeyCode keyDown;
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && mouseDown; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
    }

    public class AsyncOperation
    {
        public bool isDone;
        internal int level;
        internal float timeLeft;
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) { Frame.due = index; }

        public static void LoadLevel(string name) { LoadLevel(Frame.IndexOf(name)); }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            AsyncOperation op = new AsyncOperation { level = index, timeLeft = Frame.asyncLoadTime };
            Frame.loading.Add(op);
            return op;
        }

        public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(Frame.IndexOf(name)); }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        public static void CaptureScreenshot(string filename, int superSize)
        {
            Console.WriteLine("CaptureScreenshot " + filename + " " + Screen.width * superSize + "x" + Screen.height * superSize);
        }
    }

    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return saved.TryGetValue(key, out int value) ? value : defaultValue; }

        /// <summary>
        /// Kept only in memory for the process, unlike Unity, which saves prefs between runs.
        /// </summary>
        public static void SetInt(string key, int value) { saved[key] = value; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;

        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
