// Stand-in for the Unity engine, not the engine: the parts, maths, time, input, log and sound src/ uses.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum Space { World }

public class Transform : Component
{
    public Vector3 position;
    public Transform parent;
    public void Translate(Vector3 translation, Space relativeTo) => position += translation;
}

public class Rigidbody2D : Component
{
    internal Vector3 velocity;

    /// <summary>Mass 1, no gravity, no drag.</summary>
    public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
}

public class Collider2D : Component
{
    public float radius = 0.5f;
    public bool isTrigger;
    internal bool Body => GetComponent<Rigidbody2D>() != null;
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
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

/// <summary>The host sets the axes held and the keys pressed this frame.</summary>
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
    static readonly System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
        Console.WriteLine("sound: " + clip.name);
    }
}
