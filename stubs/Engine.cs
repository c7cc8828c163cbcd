// Stand-in for the Unity engine, not the engine: objects, the player loop, scene loads and plain 2D physics.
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

    public static void Frame()
    {
        if (next >= 0)
        {
            objects.RemoveAll(o => !o.Root.kept);
            scene = next;
            next = -1;
            loading = true;
            scenes[scene]();
            loading = false;
        }
        ForLive(Wake);
        ForLive(o => Send(o, "Start", null, c => !c.started && (c.started = true)));
        if (Time.timeScale > 0 && Time.fixedDeltaTime > 0)
        {
            ForLive(o => Send(o, "FixedUpdate"));
            Step(Time.fixedDeltaTime);
        }
        Time.deltaTime = 0.02f * Time.timeScale;
        ForLive(o => Send(o, "Update"));
        Input.keys.Clear();
    }

    internal static void Wake(GameObject o) => Send(o, "Awake", null, c => !c.awake && (c.awake = true));

    static void ForLive(Action<GameObject> act)
    {
        foreach (var o in objects.ToArray()) if (o.Live) act(o);
    }

    internal static void Send(GameObject o, string msg, object arg = null, Func<Component, bool> only = null)
    {
        foreach (var c in o.components.ToArray())
            if (only?.Invoke(c) ?? true)
                c.GetType().GetMethod(msg, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
    }

    /// <summary>Bodies move, solid bodies are pushed out of solid colliders, then new trigger contacts are sent.</summary>
    static void Step(float dt)
    {
        var live = objects.Where(o => o.Live).ToList();
        foreach (var b in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            b.transform.position += b.velocity * dt;
        var cols = live.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
        foreach (var a in cols)
            foreach (var b in cols)
                if (a != b && a.Body && !a.isTrigger && !b.isTrigger && Gap(a, b) < 0)
                    a.transform.position = b.transform.position + Vector3.Normalize(a.transform.position - b.transform.position) * (a.radius + b.radius);
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < cols.Count; i++)
            foreach (var b in cols.Skip(i + 1))
                if ((cols[i].Body || b.Body) && (cols[i].isTrigger || b.isTrigger) && Gap(cols[i], b) < 0)
                    now.Add((cols[i], b));
        foreach (var (a, b) in now.Except(contacts).ToList())
        {
            if (a.gameObject.Live) Send(a.gameObject, "OnTriggerEnter2D", b);
            if (b.gameObject.Live) Send(b.gameObject, "OnTriggerEnter2D", a);
        }
        contacts = now;
    }

    static float Gap(Collider2D a, Collider2D b) => (a.transform.position - b.transform.position).magnitude - a.radius - b.radius;
}

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform.parent = parent;
        copy.transform.position = parent.position;
        Engine.objects.Add(copy);
        Engine.Wake(copy);
        return copy;
    }

    public static void Destroy(GameObject obj) => Engine.objects.RemoveAll(o => o.Under(obj));
    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf { get; private set; } = true;
    internal List<Component> components = new();
    internal bool kept;

    /// <summary>Made while a scene loads, the object is in that scene; made otherwise, it is a prefab.</summary>
    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        if (Engine.loading) Engine.objects.Add(this);
    }

    public Transform transform => GetComponent<Transform>();
    internal bool Live => activeSelf && Engine.objects.Contains(this) && (transform.parent?.gameObject.Live ?? true);
    internal bool Under(GameObject o) => this == o || (transform.parent?.gameObject.Under(o) ?? false);
    internal GameObject Root => transform.parent?.gameObject.Root ?? this;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        bool was = Live;
        activeSelf = value;
        if (was && !Live) Engine.Send(this, "OnDisable");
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
