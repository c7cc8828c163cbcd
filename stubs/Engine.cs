// Stand-in for the Unity engine, not the engine: only what src/ uses, a plain player loop and 2D physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>What the host drives: the scenes by build index, and one call a frame of 0.02 s.</summary>
public static class Engine
{
    public static List<Action> scenes;
    internal static List<GameObject> objects = new();
    internal static bool loading;
    internal static int scene = -1, next = -1;
    static HashSet<(Collider2D, Collider2D)> contacts = new();

    /// <summary>
    /// Each call runs exactly one FixedUpdate and one Update, with deltaTime fixed at 0.02 s times
    /// timeScale. Unity takes deltaTime from real time and may run zero or several fixed steps in a
    /// frame.
    /// </summary>
    public static void Frame(){
        if (next >= 0){
            objects.RemoveAll(o => !o.Root.kept);
            (scene, next, loading) = (next, -1, true);
            scenes[scene]();
            loading = false;
        }
        SendAll("Awake", c => !c.awake && (c.awake = true));
        SendAll("Start", c => !c.started && (c.started = true));
        if (Time.timeScale > 0 && Time.fixedDeltaTime > 0){
            SendAll("FixedUpdate");
            Step(Time.fixedDeltaTime);
        }
        Time.deltaTime = 0.02f * Time.timeScale;
        SendAll("Update");
        Input.keys.Clear();
    }

    static void SendAll(string msg, Func<Component, bool> only = null){
        foreach (var o in objects.ToArray()) Send(o, msg, null, only);
    }

    internal static void Send(GameObject o, string msg, object arg = null, Func<Component, bool> only = null){
        foreach (var c in o.components.ToArray())
            if (o.Live && (only?.Invoke(c) ?? true))
                c.GetType().GetMethod(msg, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(c, arg == null ? null : new[] { arg });
    }

    static void Step(float dt){
        var live = objects.Where(o => o.Live).ToList();
        foreach (var b in live.SelectMany(o => o.components.OfType<Rigidbody2D>()))
            b.transform.position += b.velocity * dt;
        var cols = live.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
        foreach (var a in cols)
            foreach (var b in cols)
                if (a != b && a.Body && !a.isTrigger && !b.isTrigger && Gap(a, b) < 0)
                    a.transform.position += Vector3.Normalize(a.transform.position - b.transform.position) * -Gap(a, b);
        var now = (from a in cols from b in cols.Skip(cols.IndexOf(a) + 1)
                   where (a.Body || b.Body) && (a.isTrigger || b.isTrigger) && Gap(a, b) < 0 select (a, b)).ToHashSet();
        // Only entry is reported: unlike Unity, no OnTriggerStay2D or OnTriggerExit2D is sent.
        foreach (var (a, b) in now.Except(contacts)){
            Send(a.gameObject, "OnTriggerEnter2D", b);
            Send(b.gameObject, "OnTriggerEnter2D", a);
        }
        contacts = now;
    }

    static float Gap(Collider2D a, Collider2D b) => (a.transform.position - b.transform.position).magnitude - a.radius - b.radius;
}

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Transform parent){
        // Components are copied field by field, so reference fields stay shared and child objects
        // are not copied, while Unity clones the whole hierarchy.
        var copy = new GameObject { tag = original.tag, components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList() };
        copy.components.ForEach(c => (c.gameObject, c.awake) = (copy, true));
        (copy.transform.parent, copy.transform.position) = (parent, parent.position);
        Engine.objects.Add(copy);
        Engine.Send(copy, "Awake");
        return copy;
    }

    /// <summary>
    /// Removal happens at once here, while Unity destroys objects at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.objects.RemoveAll(o => o.Under(obj));
    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    internal List<Component> components = new();
    internal bool kept;

    /// <summary>Made while a scene loads, it is in that scene; else it is a prefab.</summary>
    public GameObject(){
        AddComponent<Transform>();
        if (Engine.loading) Engine.objects.Add(this);
    }

    public Transform transform => GetComponent<Transform>();
    internal bool Live => activeSelf && Engine.objects.Contains(this) && (transform.parent?.gameObject.Live ?? true);
    internal bool Under(GameObject o) => this == o || (transform.parent?.gameObject.Under(o) ?? false);
    internal GameObject Root => transform.parent?.gameObject.Root ?? this;

    public T AddComponent<T>() where T : Component, new(){
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value){
        if (!value) Engine.Send(this, "OnDisable");
        activeSelf = value;
    }

    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.Live && o.tag == tag).ToArray();
    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool awake, started;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public enum Space { World }

public class Transform : Component
{
    public Vector3 position;
    public Transform parent;
    public void Translate(Vector3 translation, Space relativeTo) => position += translation;
}

/// <summary>
/// No gravity acts on this body, while a Unity Rigidbody2D falls under gravity by default.
/// </summary>
public class Rigidbody2D : Component
{
    internal Vector3 velocity;
    public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
}

public class Collider2D : Component
{
    public float radius = 0.5f;
    public bool isTrigger;
    internal bool Body => GetComponent<Rigidbody2D>() != null;
}

public record struct Vector2(float x, float y)
{
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public record struct Vector3(float x, float y, float z)
{
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 Normalize(Vector3 value) => value.magnitude > 1e-5f ? value * (1 / value.magnitude) : default;
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public static class Time
{
    public static float timeScale = 1, fixedDeltaTime = 0.02f, deltaTime;
}

public enum KeyCode { Escape }

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<KeyCode> keys = new();
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.Error.WriteLine(message);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    public bool isPlaying;

    public void Play(){
        isPlaying = true;
        Console.WriteLine("sound: " + clip.name);
    }
}
