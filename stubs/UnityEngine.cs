// Stand-in for the Unity engine: the members the game calls, and Engine, the host's part (frames, taps, scenes).
using System.Collections;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

#pragma warning disable CS0660, CS0661 // Unity's Object compares by ==, as here
public class Object
{
    internal bool destroyed;

    static bool Dead(Object o) => o is null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static T Instantiate<T>(T original) where T : Object
    {
        var map = new Dictionary<Object, Object>();
        Copy(original as GameObject ?? ((Component)(Object)original).gameObject, null, map);
        foreach (Component c in map.Values.OfType<Component>())
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Engine.members))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object n))
                        f.SetValue(c, n);
        foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy))
            Engine.Send(b, "Awake");
        return (T)map[original];
    }

    static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
    {
        var n = new GameObject(parent is null ? g.name + "(Clone)" : g.name) { tag = g.tag, activeSelf = g.activeSelf };
        map[g] = n;
        map[g.transform] = n.transform;
        n.transform.local = g.transform.local;
        n.transform.SetParent(parent);
        foreach (Component c in g.components)
        {
            var k = (Component)c.MemberwiseClone();
            k.gameObject = n;
            if (k is MonoBehaviour b) b.started = false;
            n.components.Add(k);
            map[c] = k;
        }
        foreach (Transform child in g.transform.children)
            Copy(child.gameObject, n.transform, map);
        return n;
    }

    /// <summary>
    /// Given a component, the whole GameObject is doomed here, unlike Unity, which removes only
    /// that component. Removal waits for a Frame at or after Time.time plus t.
    /// </summary>
    public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add((obj as GameObject ?? ((Component)obj).gameObject, Time.time + t));
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public bool activeSelf = true;
    public readonly Transform transform;
    internal List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// Only flips the flag: no OnEnable or OnDisable is sent, and an object inactive at load never
    /// gets Awake, whereas Unity sends Awake on its first activation.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Awake is not sent here, unlike Unity, which runs it inside AddComponent on an active object;
    /// Engine.Load and Instantiate send it instead.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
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
    internal Vector3 local;
    Transform parentTransform;
    internal List<Transform> children = new List<Transform>();

    public Vector3 position
    {
        // World position is the parents' positions plus local offsets, with no rotation or scale,
        // which Unity's Transform applies.
        get => parentTransform is null ? local : parentTransform.position + local;
        set => local = parentTransform is null ? value : value - parentTransform.position;
    }

    public Transform parent
    {
        get => parentTransform;
        set { Vector3 world = position; SetParent(value); position = world; }
    }

    internal void SetParent(Transform value)
    {
        parentTransform?.children.Remove(this);
        parentTransform = value;
        value?.children.Add(this);
    }

    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(string methodName) => Engine.Step(this, (IEnumerator)Engine.Send(this, methodName));
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    /// <summary>
    /// A zero vector gives NaN components here, whereas Unity's normalized returns the zero vector.
    /// </summary>
    public Vector2 normalized => this * (1 / MathF.Sqrt(x * x + y * y));
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3();
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public static class Mathf
{
    public static float Floor(float f) => MathF.Floor(f);
    public static float Abs(float f) => MathF.Abs(f);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    static readonly System.Random random = new System.Random();
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Time
{
    public static float time;
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory for this process, whereas Unity writes PlayerPrefs to disk so
    /// they outlive the app.
    /// </summary>
    static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
    static T Get<T>(string key, T empty) => prefs.TryGetValue(key, out object v) ? (T)v : empty;
    public static string GetString(string key) => Get(key, string.Empty);
    public static int GetInt(string key) => Get(key, 0);
    public static float GetFloat(string key) => Get(key, 0f);
    public static void SetString(string key, string value) => prefs[key] = value;
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static void SetFloat(string key, float value) => prefs[key] = value;
    public static void DeleteAll() => prefs.Clear();
}

public class Camera : Component
{
    public float orthographicSize = 5;
    public int pixelWidth = 600, pixelHeight = 1000;
    /// <summary>
    /// Returns the first active Camera whatever its tag, unlike Unity, which returns the first
    /// enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main => Engine.Find<Camera>().FirstOrDefault();

    public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(
        (p.x / pixelWidth * 2 - 1) * orthographicSize * pixelWidth / pixelHeight, (p.y / pixelHeight * 2 - 1) * orthographicSize, p.z);
}

public static class Input
{
    public static Vector3 mousePosition;
    public static bool mouseHeld;
    /// <summary>
    /// Every button index reads the same held flag, whereas Unity tracks each button separately.
    /// </summary>
    public static bool GetMouseButton(int button) => mouseHeld;
}

public class Animator : Component
{
    public string lastTrigger;
    /// <summary>
    /// Only the latest trigger name is kept; no animation state or transition runs, unlike Unity's
    /// Animator.
    /// </summary>
    public void SetTrigger(string name) => lastTrigger = name;
}

public class SpriteRenderer : Component { public Color color; }
public class TextMesh : Component { public string text; }
public class Rigidbody2D : Component { public Vector2 velocity; }
public class Collision2D { public GameObject gameObject; }

public class AudioSource : Component
{
    public float volume = 1;
    public void Play() => Console.WriteLine($"sound {gameObject.name} plays at volume {volume:0.##}");
}

public static class Application
{
    public static void OpenURL(string url) => Console.WriteLine("link opened: " + url);
}

// The host's part: what Unity's player loop, physics and input do around the scripts.
public static class Engine
{
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
    static List<(MonoBehaviour b, IEnumerator e, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

    internal const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    internal static object Send(Component c, string message, params object[] args)
    {
        for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(message, members);
            if (m != null)
                return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
        return null;
    }

    internal static void Step(MonoBehaviour b, IEnumerator e)
    {
        if (e.MoveNext())
            routines.Add((b, e, Time.time + (e.Current is WaitForSeconds w ? w.seconds : 0)));
    }

    static bool Active(Component c) => c != null && c.gameObject.activeInHierarchy;
    public static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();
    public static List<T> Find<T>() => Active().SelectMany(g => g.components).OfType<T>().ToList();
    static bool Below(Transform t, Transform root) => t == root || (t.parent is not null && Below(t.parent, root));

    public static GameObject Find(string name) => Active().FirstOrDefault(g => g.name == name)
        ?? throw new ArgumentException("no active object named " + name);

    // Keeps an object and its children out of the scene: only Instantiate copies it.
    public static GameObject Prefab(GameObject g)
    {
        objects.RemoveAll(o => Below(o.transform, g.transform));
        return g;
    }

    public static void Load(string scene)
    {
        foreach (GameObject g in objects.ToList())
            Kill(g);
        doomed.Clear();
        routines.Clear();
        SceneManager.active = new Scene { name = scene };
        scenes[scene]();
        foreach (MonoBehaviour b in Find<MonoBehaviour>())
            Send(b, "Awake");
        Starts();
    }

    static void Starts()
    {
        foreach (MonoBehaviour b in Find<MonoBehaviour>())
            if (!b.started && Active(b))
            {
                b.started = true;
                Send(b, "Start");
            }
    }

    public static void Frame(float seconds = 0.05f)
    {
        Time.time += seconds;
        Starts();
        foreach (MonoBehaviour b in Find<MonoBehaviour>())
            if (Active(b) && b.started)
                Send(b, "Update");
        foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
        {
            routines.Remove(r);
            if (Active(r.b))
                Step(r.b, r.e);
        }
        foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
        {
            doomed.Remove(d);
            Kill(d.obj);
        }
        if (SceneManager.pending != null)
        {
            string scene = SceneManager.pending;
            SceneManager.pending = null;
            Load(scene);
        }
    }

    public static void Run(float seconds)
    {
        for (float t = 0.05f; t < seconds + 0.025f; t += 0.05f)
            Frame();
    }

    public static void Tap(string name)
    {
        // OnMouseDown is sent whether or not the object has a collider, which Unity requires, and
        // the pointer position plays no part in picking.
        foreach (MonoBehaviour b in Find(name).components.OfType<MonoBehaviour>())
            Send(b, "OnMouseDown");
        Frame();
    }

    public static void Hold(Vector3 pointer)
    {
        Input.mousePosition = pointer;
        Input.mouseHeld = true;
        Frame();
        Input.mouseHeld = false;
    }

    public static void Collide(GameObject obj, GameObject other)
    {
        foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour>())
            Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = other });
        Frame();
    }

    static void Kill(GameObject g)
    {
        if (g.destroyed)
            return;
        g.transform.SetParent(null);
        foreach (GameObject o in objects.Where(o => Below(o.transform, g.transform)).ToList())
        {
            o.destroyed = o.transform.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
        }
    }
}
