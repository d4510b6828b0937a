// Stand-in for the Unity engine: scene objects, components, messages and the host's frame loop.
// Rendering, sound and animation are plain (they only keep their state); a ray hits box colliders.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        /// <summary>
        /// True for any non-null reference. Unity also gives false for an object that was
        /// destroyed.
        /// </summary>
        public static implicit operator bool(Object o) => (object)o != null;
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            foreach (Type t in types) AddComponent(t);
            all.Add(this);
        }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            // Unity runs Awake as soon as a script is added to an active object; here it waits for
            // the next Loop.Frame.
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public static GameObject Find(string name) => name == null ? null : all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform _parent;
        readonly List<Transform> children = new List<Transform>();
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform parent
        {
            get => _parent;
            // Only the parent changes, so the world position moves with it. Unity's parent setter
            // keeps the world position.
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }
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
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component { public bool enabled = true; }

    /// <summary>Scripts get Awake, Start, FixedUpdate, Update and broadcast messages from Loop.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }
    public class Renderer : Component { public Material material = new Material(); }
    public class Animator : Behaviour
    {
        public string state = "Idle";
        public void Play(string stateName) => state = stateName;
    }
    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
    public enum LightShadows { None, Hard, Soft }
    public class Light : Behaviour
    {
        public float intensity = 1;
        public LightShadows shadows = LightShadows.None;
    }
    public class BoxCollider : Component
    {
        public Vector3 center, size = new Vector3(1, 1, 1);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }
    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public BoxCollider collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        /// <summary>Nearest box collider (axis-aligned, on an active object) along the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            if (ray.direction == Vector3.zero) return false;
            foreach (var c in GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider>())
            {
                Vector3 lo = c.transform.position + c.center - c.size / 2, hi = lo + c.size;
                float tmin = 0, tmax = maxDistance;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] l = { lo.x, lo.y, lo.z }, h = { hi.x, hi.y, hi.z };
                for (int i = 0; i < 3 && tmin <= tmax; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < l[i] || o[i] > h[i]) tmin = float.PositiveInfinity; continue; }
                    float t1 = (l[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                }
                // A ray that starts inside a box hits it at distance 0, whereas Unity reports no
                // hit for a collider the ray starts inside.
                if (tmin <= tmax && tmin < hit.distance)
                    hit = new RaycastHit { distance = tmin, point = ray.origin + ray.direction * tmin, collider = c };
            }
            return hit.collider != null;
        }
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity);
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static float width = 1920, height = 1080;
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => GameObject.all.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        float Focal => height / 2 / (float)Math.Tan(fieldOfView * Math.PI / 360);
        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(transform.position, transform.rotation * new Vector3(p.x - width / 2, p.y - height / 2, Focal));
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(width / 2 + v.x / v.z * Focal, height / 2 + v.y / v.z * Focal, v.z);
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        /// <summary>Host: a left click at this screen point in the next frame.</summary>
        public static void Click(Vector3 screenPoint) { mousePosition = screenPoint; down = true; }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f, time;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Application
    {
        public static string persistentDataPath = Environment.GetEnvironmentVariable("CHESS3D_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Chess3D");
    }

    /// <summary>Kept in prefs.txt under Application.persistentDataPath, written at each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string loadedFrom;
        static string File => Path.Combine(Application.persistentDataPath, "prefs.txt");
        static Dictionary<string, string> Prefs()
        {
            if (prefs == null || loadedFrom != File)
            {
                loadedFrom = File;
                prefs = System.IO.File.Exists(File)
                    ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return prefs;
        }
        static void Set(string key, string value)
        {
            Prefs()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "\t" + p.Value));
        }
        static string Get(string key) => Prefs().TryGetValue(key, out string v) ? v : null;
        public static bool HasKey(string key) => Get(key) != null;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key) => int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
        public static float GetFloat(string key) => float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0;
        public static string GetString(string key) => Get(key) ?? "";
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine(e);
    }

    /// <summary>
    /// Ignored here, whereas Unity adds the required component when the script is added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    /// <summary>
    /// The host's frame loop: Awake and Start once, then FixedUpdate and Update each frame, for the
    /// enabled scripts of active objects. An exception in a script is logged and the frame goes on.
    /// </summary>
    public static class Loop
    {
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

        /// <summary>Clears the scene: a new launch in the same process.</summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            posted.Clear();
            Time.time = 0;
            Input.down = false;
        }

        /// <summary>Runs an action on the main thread at the start of the next frame.</summary>
        public static void Post(Action action) => posted.Enqueue(action);

        static List<MonoBehaviour> Scripts() => GameObject.all.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static void Call(MonoBehaviour s, string message, object[] args)
        {
            var m = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(s, args.Take(m.GetParameters().Length).ToArray()); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        /// <summary>Sends a message to every active script that has a method of that name.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var s in Scripts()) Call(s, message, args);
        }

        public static void Frame()
        {
            while (posted.TryDequeue(out Action a)) a();
            foreach (var s in Scripts().Where(s => !s.awoken)) { s.awoken = true; Call(s, "Awake", new object[0]); }
            foreach (var s in Scripts().Where(s => s.enabled && !s.started)) { s.started = true; Call(s, "Start", new object[0]); }
            // Called once per frame, whereas Unity calls FixedUpdate at a fixed step, so zero or
            // several times in a frame.
            foreach (var s in Scripts().Where(s => s.enabled)) Call(s, "FixedUpdate", new object[0]);
            foreach (var s in Scripts().Where(s => s.enabled)) Call(s, "Update", new object[0]);
            Input.down = false;
            Time.time += Time.deltaTime;
        }
    }
}
