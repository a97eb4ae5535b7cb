// Stand-in for the Unity engine: the members that the scripts call, and Host, the host's handle.
// No physics and no drawing: triggers and collisions come from the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);

    public Vector3(float x, float y, float z) {
        this.x = x; this.y = y; this.z = z;
    }
    public void Set(float newX, float newY, float newZ) {
        x = newX; y = newY; z = newZ;
    }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion
{
    public float x, y, z, w;
    public static Quaternion identity => new Quaternion { w = 1 };

    static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    // Rotates by this unit quaternion: p + 2w(u x p) + 2u x (u x p), u being its vector part.
    public static Vector3 operator *(Quaternion rotation, Vector3 point) {
        var u = new Vector3(rotation.x, rotation.y, rotation.z);
        var t = Cross(u, point) * 2;
        return point + t * rotation.w + Cross(u, t);
    }
}

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.SetActive(original.activeSelf);
        foreach (var component in original.components.Skip(1)) {
            copy.Add((Component)component.MemberwiseClone());
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public string name;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.scene.Add(this);
    }
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new() => Add(new T());
    internal T Add<T>(T component) where T : Component {
        component.gameObject = this;
        components.Add(component);
        return component;
    }
    public void SendMessage(string methodName, object value) {
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) {
            Host.Call(behaviour, methodName, value);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void Invoke(string methodName, float time) => Host.After(time, () => Host.Call(this, methodName));
    public void InvokeRepeating(string methodName, float time, float repeatRate) {
        Host.After(time, () => { Host.Call(this, methodName); InvokeRepeating(methodName, repeatRate, repeatRate); });
    }
    public void StartCoroutine(string methodName) => Host.Step((IEnumerator)Host.Call(this, methodName));
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 up => rotation * Vector3.up;
}

public class Rigidbody : Component
{
    public Vector3 velocity;

    // A force acts for one 0.02 s step on a body of mass 1 and moves nothing.
    public void AddForce(Vector3 force) => velocity = velocity + force * 0.02f;
    public void MovePosition(Vector3 position) => transform.position = position;
}

public class Animator : Component
{
    readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
    public string state { get; private set; }

    public void Play(string stateName) => state = stateName;
    public void SetFloat(string name, float value) => parameters[name] = value;
    public void SetBool(string name, bool value) => parameters[name] = value;
    public float GetFloat(string name) => parameters.GetValueOrDefault(name) as float? ?? 0;
    public bool GetBool(string name) => parameters.GetValueOrDefault(name) as bool? ?? false;
}

public class AudioSource : Component
{
    public bool isPlaying { get; private set; }

    /// <summary>
    /// Unlike Unity, where isPlaying turns false when the clip ends, this stub keeps it true once
    /// Play is called.
    /// </summary>
    public void Play() => isPlaying = true;
}

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class Collider : Behaviour
{
}

public class SphereCollider : Collider
{
}

public class Collision
{
    public GameObject gameObject;
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Time
{
    public static float timeScale = 1;
    /// <summary>
    /// This is a fixed 0.02 s per frame scaled by timeScale; Unity's deltaTime follows the real
    /// frame time.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
}

public static class Input
{
    internal static string[] held = { }, down = { };

    public static bool GetKey(string name) => held.Contains(name);
    public static bool GetKeyDown(string name) => down.Contains(name);
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

/// <summary>
/// The host's handle: start afresh, run one frame, run some seconds. New behaviours all get
/// Awake, then Start, before their first frame; each frame runs FixedUpdate (halted at a time
/// scale of 0), Update, the timers that are due, then LateUpdate.
/// </summary>
public static class Host
{
    public static readonly List<GameObject> scene = new List<GameObject>();
    static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    static readonly List<(double at, Action run)> timers = new List<(double at, Action run)>();
    static double clock;

    public static void Reset() {
        scene.Clear();
        started.Clear();
        timers.Clear();
        clock = 0;
        Time.timeScale = 1;
        Input.held = Input.down = new string[0];
        ETCInput.axes.Clear();
    }

    // A key goes down in the first frame that it is held.
    public static void Frame(params string[] keys) {
        Input.down = keys.Except(Input.held).ToArray();
        Input.held = keys;
        // Unlike Unity, which skips scripts that are disabled or on inactive objects, this gathers
        // every MonoBehaviour in the scene, whatever its enabled field or its object's activeSelf.
        var behaviours = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        var fresh = behaviours.Where(started.Add).ToList();
        fresh.ForEach(b => Call(b, "Awake"));
        fresh.ForEach(b => Call(b, "Start"));
        if (Time.timeScale > 0) {
            behaviours.ForEach(b => Call(b, "FixedUpdate"));
        }
        behaviours.ForEach(b => Call(b, "Update"));
        clock += Time.deltaTime;
        var due = timers.Where(t => t.at <= clock + 1e-4).OrderBy(t => t.at).ToList();
        timers.RemoveAll(due.Contains);
        due.ForEach(t => t.run());
        behaviours.ForEach(b => Call(b, "LateUpdate"));
    }

    public static void Run(float seconds) {
        for (var i = 0; i < Math.Round(seconds / 0.02); i++) {
            Frame();
        }
    }

    internal static void After(float seconds, Action run) => timers.Add((clock + seconds, run));

    internal static void Step(IEnumerator routine) {
        if (routine.MoveNext()) {
            After((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(routine));
        }
    }

    internal static object Call(MonoBehaviour behaviour, string methodName, params object[] args) {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions;
        return behaviour.GetType().GetMethod(methodName, flags)?.Invoke(behaviour, flags, null, args, null);
    }
}
