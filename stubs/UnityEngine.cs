// Stand-in for the Unity engine: what the scripts and a host call. Draws and sounds are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class GameObject
{
    internal static List<GameObject> scene = new();
    internal readonly List<Component> components = new();
    public string name;
    public string tag;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        components.Add(transform);
        scene.Add(this);
    }

    public Transform transform { get; }

    public bool activeInHierarchy => activeSelf && scene.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => activeSelf = value;

    public bool CompareTag(string tag) => this.tag == tag;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>
    /// A method that no component has is skipped silently here, whereas Unity's SendMessage by
    /// default logs an error when a message has no receiver.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        if (activeInHierarchy)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>())
            {
                behaviour.Call(methodName, value);
            }
        }
    }
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    /// <summary>
    /// Inactive children are included here, unlike Unity, whose default leaves out components on
    /// inactive objects.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => transform.Tree().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
}

public class Transform : Component
{
    /// <summary>
    /// Position is stored apart from the parent, so moving a parent does not move its children,
    /// unlike Unity, where position is in world space through the hierarchy.
    /// </summary>
    public Vector3 position { get; set; }
    public Quaternion rotation { get; set; } = Quaternion.identity;
    public Transform parent { get; set; }

    public void Rotate(float xAngle, float yAngle, float zAngle) => rotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

    // Itself, then its children in order, depth first.
    internal IEnumerable<Transform> Tree() => GameObject.scene.Where(g => g.transform.parent == this).SelectMany(g => g.transform.Tree()).Prepend(this);
}

public class MonoBehaviour : Component
{
    record Routine(string name, IEnumerator body)
    {
        public double resumeAt;
    }

    readonly List<Routine> routines = new();
    bool started;

    public static void print(object message) => Console.WriteLine(message);

    public void StartCoroutine(string methodName)
    {
        var routine = new Routine(methodName, (IEnumerator)Call(methodName));
        routines.Add(routine);
        Step(routine);
    }

    public void StopCoroutine(string methodName) => routines.RemoveAll(routine => routine.name == methodName);

    // The host's player loop: one frame, scaled by Time.timeScale.
    public static void RunFrame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Time.timeAsDouble += Time.deltaTime;
        foreach (var behaviour in Live().Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        foreach (var behaviour in Live())
        {
            behaviour.Call("Update");
        }
        foreach (var behaviour in Live())
        {
            foreach (var routine in behaviour.routines.Where(r => Time.timeAsDouble >= r.resumeAt).ToArray())
            {
                if (behaviour.routines.Contains(routine))
                {
                    behaviour.Step(routine);
                }
            }
        }
    }

    static IEnumerable<MonoBehaviour> Live() => GameObject.scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.gameObject.activeInHierarchy);

    void Step(Routine routine)
    {
        if (!routine.body.MoveNext())
        {
            routines.Remove(routine);
        }
        else
        {
            routine.resumeAt = Time.timeAsDouble + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    internal object Call(string methodName, params object[] args)
    {
        var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
    }
}

public record WaitForSeconds(float seconds);

public class Collider : Component
{
}

public class AudioSource : Component
{
    public void Play() => Console.WriteLine(gameObject.name + " plays");
}

public static class AudioListener
{
    public static bool pause { get; set; }
    public static float volume { get; set; } = 1;
}

public static class Time
{
    public static float timeScale { get; set; } = 1;
    public static float deltaTime { get; internal set; }
    public static double timeAsDouble { get; internal set; }
}

public static class Mathf
{
    public static float Floor(float f) => MathF.Floor(f);
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = new();

    public static int GetInt(string key) => ints.GetValueOrDefault(key);

    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Application
{
    public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
}

public record struct Vector3(float x, float y, float z)
{
    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => N.Vector3.Subtract(a, b);

    public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        N.Vector3 toTarget = target - current;
        float distance = toTarget.Length();
        return distance <= maxDistanceDelta ? target : current + toTarget / distance * maxDistanceDelta;
    }

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    const float Deg = MathF.PI / 180;
    N.Quaternion value;

    public static implicit operator N.Quaternion(Quaternion q) => q.value;
    public static implicit operator Quaternion(N.Quaternion q) => new Quaternion { value = q };
    public static Quaternion operator *(Quaternion a, Quaternion b) => a.value * b.value;

    public static Quaternion identity => N.Quaternion.Identity;

    public static Quaternion Euler(float x, float y, float z) => N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg);

    // +Z to forward, +Y up; identity for a zero forward.
    public static Quaternion LookRotation(Vector3 forward)
    {
        var f = N.Vector3.Normalize(forward);
        return forward.Equals(default(Vector3)) ? identity : N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.X, f.Z), MathF.Asin(-f.Y), 0);
    }

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => N.Quaternion.Slerp(a, b, Math.Clamp(t, 0, 1));
}

public record struct Color(float r, float g, float b, float a)
{
    public static Color white => new(1, 1, 1, 1);
}

public static class Gizmos
{
    public static Color color { get; set; }

    public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"Gizmos.DrawLine {from} {to}");

    public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine($"Gizmos.DrawWireSphere {center} {radius}");
}
