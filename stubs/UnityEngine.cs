// Stands in for the Unity engine: the UnityEngine members that the scripts in src/ and the example call,
// doing the engine's work plainly. Engine is the host's side: scenes, the frame loop and the live objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    // Degrees, turned about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z)
    {
        float h = MathF.PI / 360, sx = MathF.Sin(x * h), cx = MathF.Cos(x * h), sy = MathF.Sin(y * h),
            cy = MathF.Cos(y * h), sz = MathF.Sin(z * h), cz = MathF.Cos(z * h);
        return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz,
            cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
    }

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        t = Math.Clamp(t, 0, 1);
        float u = 1 - t, x = a.x * u + b.x * t, y = a.y * u + b.y * t, z = a.z * u + b.z * t, w = a.w * u + b.w * t;
        float n = MathF.Sqrt(x * x + y * y + z * z + w * w);
        return new Quaternion(x / n, y / n, z / n, w / n);
    }
}

public class Object
{
    public string name;
    internal bool destroyed;

    // As in Unity, a destroyed object equals null.
    public static bool operator ==(Object a, Object b) =>
        a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Components are copied field by field, private and unserialized fields included, with
    /// reference fields shared with the original; Unity instead resets unserialized fields and
    /// clones serialized arrays and lists.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var g = new GameObject(original.name + "(Clone)") { tag = original.tag };
        foreach (var c in original.components.Skip(1))
        {
            var copy = (Component)c.MemberwiseClone();
            copy.gameObject = g;
            g.components.Add(copy);
        }
        g.transform.position = position;
        g.transform.rotation = rotation;
        Engine.live.Add(g);
        Engine.Wake(g);
        return g;
    }

    /// <summary>
    /// Destruction takes effect at once, while Unity delays it to the end of the frame; no
    /// OnDestroy is sent.
    /// </summary>
    public static void Destroy(GameObject g)
    {
        g.destroyed = true;
        g.components.ForEach(c => c.destroyed = true);
        Engine.live.Remove(g);
    }

    public static void DontDestroyOnLoad(GameObject g) => g.kept = true;

    /// <summary>
    /// Inactive objects are found too, whereas Unity's FindObjectOfType skips them by default.
    /// </summary>
    public static T FindObjectOfType<T>() where T : Component =>
        Engine.live.Select(g => g.GetComponent<T>()).LastOrDefault(c => c != null);
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform;
    public List<Component> components = new();
    internal bool kept;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        // Outside a scene build a new object stays out of Engine.live, while in Unity any new
        // GameObject is in the scene.
        if (Engine.loading) Engine.live.Add(this);
    }

    /// <summary>
    /// No OnEnable or OnDisable is sent, as Unity would send on a change.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        // No Awake or OnEnable is sent to an added script, unlike Unity.
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
}

public class MonoBehaviour : Component
{
    internal bool started;

    // Unity finds the message methods by name, private ones too.
    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class SerializeField : Attribute { }

public class Collider2D : Component
{
    public Vector2 size = new Vector2(1, 1);
}

public class AudioSource : Component
{
    public bool isPlaying { get; private set; }
    /// <summary>
    /// A sound plays until it is paused and never ends on its own, as a clip in Unity would.
    /// </summary>
    public void Play() => isPlaying = true;
    public void Pause() => isPlaying = false;
}

public class Material
{
    public Vector2 mainTextureOffset;
}

public class Renderer : Component
{
    public Material material = new();
}

public static class Time
{
    public static float deltaTime, timeScale = 1;
}

public enum KeyCode { LeftArrow, RightArrow }

public static class Input
{
    public static HashSet<KeyCode> held = new();
    public static bool GetKey(KeyCode key) => held.Contains(key);
}

public static class Random
{
    static System.Random rng = new System.Random();
    public static int Range(int min, int max) => rng.Next(min, max);
    public static float Range(float min, float max) => min + (float)(rng.Next(int.MaxValue) / (int.MaxValue - 1.0)) * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs
{
    static string file;
    static Dictionary<string, int> data = new();

    public static void Open(string path)
    {
        file = path;
        data = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new();
    }

    public static int GetInt(string key, int fallback = 0) => data.TryGetValue(key, out var v) ? v : fallback;

    public static void SetInt(string key, int value)
    {
        data[key] = value;
        // Each SetInt writes the file at once, whereas Unity writes on Save or on quit.
        File.WriteAllLines(file, data.Select(p => p.Key + "=" + p.Value));
    }
}

public static class Engine
{
    public static List<(string name, Action build)> scenes = new();
    public static List<GameObject> live = new();
    public static string scene;
    internal static bool loading;
    internal static int next = -1;
    static double now;
    static List<(MonoBehaviour owner, IEnumerator routine, double at)> waiting = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    // Starts afresh: an empty world at scene 0.
    public static void Boot()
    {
        live.ToList().ForEach(Object.Destroy);
        waiting.Clear();
        touching.Clear();
        Input.held.Clear();
        Time.timeScale = 1;
        now = 0;
        Load(0);
    }

    public static void Frame(float step)
    {
        Time.deltaTime = step * Time.timeScale;
        now += Time.deltaTime;
        // Coroutines resume before Update here; Unity resumes WaitForSeconds ones after all Update
        // calls.
        foreach (var c in waiting.ToList())
            if (c.owner.destroyed || now >= c.at - 1e-5)
            {
                waiting.Remove(c);
                if (!c.owner.destroyed) Resume(c.owner, c.routine);
            }
        Touch();
        foreach (var g in live.ToList())
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                if (!g.destroyed && g.activeSelf)
                {
                    if (!b.started) { b.started = true; b.Send("Start"); }
                    b.Send("Update");
                }
        if (next >= 0) Load(next);
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            waiting.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    internal static void Wake(GameObject g)
    {
        Message(g, "Awake");
        Message(g, "OnEnable");
    }

    static void Message(GameObject g, string message, params object[] args)
    {
        foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            if (!g.destroyed) b.Send(message, args);
    }

    static void Load(int index)
    {
        next = -1;
        live.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
        scene = scenes[index].name;
        int first = live.Count;
        loading = true;
        scenes[index].build();
        loading = false;
        live.Skip(first).ToList().ForEach(Wake);
    }

    // Sends OnTriggerEnter2D to both objects when two boxes begin to overlap.
    static void Touch()
    {
        var boxes = live.Where(g => g.activeSelf).Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();
        var seen = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < boxes.Count; i++)
            for (int j = i + 1; j < boxes.Count; j++)
            {
                Collider2D a = boxes[i], b = boxes[j];
                Vector3 d = a.transform.position - b.transform.position;
                if (Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y
                    && seen.Add((a, b)) && !touching.Contains((a, b)))
                {
                    Message(a.gameObject, "OnTriggerEnter2D", b);
                    Message(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
        touching = seen;
    }
}
