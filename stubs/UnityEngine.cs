// Stand-in for the Unity engine, which is not on these machines: only the members that the scripts
// in src/ call, and Engine, the frame loop that the host (the example or a test) drives.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    internal static readonly List<Routine> routines = new();
    internal static List<Action> later = new();
    public static float time;

    // One frame: what was queued on an earlier frame, Awake, Start, Update, then the coroutines
    // whose wait is over; only on live, active objects.
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        time += deltaTime;
        var due = later;
        later = new();
        due.ForEach(action => action());
        // Awake waits for the next Step after AddComponent, unlike Unity, which calls Awake when
        // the component is added to an active object.
        foreach (var (message, stage) in new[] { ("Awake", 0), ("Start", 1), ("Update", 2) })
            foreach (var behaviour in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (behaviour.stage == stage && Live(behaviour))
                {
                    behaviour.stage = Math.Min(stage + 1, 2);
                    behaviour.Call(message);
                }
        foreach (var routine in routines.Where(r => time >= r.wake && Live(r.owner)).ToList())
            if (routines.Remove(routine))
                Run(routine);
        Input.pressed.Clear();
    }

    // Ends the scene: its objects are destroyed, and its coroutines and queued events dropped.
    public static void End()
    {
        objects.ForEach(o => o.dieAt = time);
        objects.Clear();
        routines.Clear();
        later.Clear();
    }

    static bool Live(Component c) => !c.gameObject.destroyed && c.gameObject.activeInHierarchy;

    internal static void Run(Routine routine)
    {
        if (routine.steps.MoveNext())
        {
            routine.wake = time + ((WaitForSeconds)routine.steps.Current).seconds;
            routines.Add(routine);
        }
    }
}

internal record Routine(MonoBehaviour owner, string name, IEnumerator steps)
{
    public float wake;
}

public class Object
{
    /// <summary>
    /// Only tag, active state, position and rotation are copied, unlike Unity, which clones every
    /// component and child of the original.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject { tag = original.tag };
        copy.SetActive(original.activeSelf);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    /// <summary>
    /// destroyed reads true as soon as Engine.time reaches dieAt, so with t = 0 it is immediate,
    /// unlike Unity, which destroys at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject obj, float t = 0) => obj.dieAt = Math.Min(obj.dieAt, Engine.time + t);
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public readonly Transform transform;
    internal readonly List<Component> components = new();
    internal float dieAt = float.PositiveInfinity;

    public GameObject()
    {
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool destroyed => dieAt <= Engine.time;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// No OnEnable or OnDisable is called, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // Calls the named method on each component that has one, as physics or an animation would.
    public void SendMessage(string methodName, object value = null) => components.ToList().ForEach(c => c.Call(methodName, value));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal object Call(string methodName, object value = null)
    {
        var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        var args = method?.GetParameters().Length > 0 ? new[] { value } : null;
        return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}

public class MonoBehaviour : Component
{
    internal int stage;

    public void StartCoroutine(string methodName) => Engine.Run(new Routine(this, methodName, (IEnumerator)Call(methodName)));
    public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Transform parent;
}

public class Animator : Component
{
    readonly Dictionary<string, bool> flags = new();
    public void SetBool(string name, bool value) => flags[name] = value;
    public bool GetBool(string name) => flags.GetValueOrDefault(name);
}

public class Collider2D : Component { }

public record struct Vector3(float x, float y, float z)
{
    // Lands exactly on the target once it lies within one step.
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
        var distance = MathF.Sqrt(dx * dx + dy * dy + dz * dz);
        if (distance <= maxDistanceDelta)
            return target;
        var f = maxDistanceDelta / distance;
        return new Vector3(current.x + dx * f, current.y + dy * f, current.z + dz * f);
    }
}

public struct Quaternion { }

public static class Mathf
{
    public static float MoveTowards(float current, float target, float maxDelta) =>
        Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
}

public static class Time
{
    public static float deltaTime;
}

public class WaitForSeconds
{
    public readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public enum KeyCode { Escape }

// What the player presses: the host holds buttons and presses keys for the next frame.
public static class Input
{
    public static readonly HashSet<string> held = new();
    public static readonly HashSet<KeyCode> pressed = new();
    public static bool GetButton(string buttonName) => held.Contains(buttonName);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
}

// Kept as key=value lines in prefs.txt in the working directory: read at first use, written by Save.
public static class PlayerPrefs
{
    const string file = "prefs.txt";
    static Dictionary<string, int> values;

    static Dictionary<string, int> Values => values ??= File.Exists(file)
        ? File.ReadLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
        : new();

    public static int GetInt(string key) => Values.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => Values[key] = value;
    public static bool HasKey(string key) => Values.ContainsKey(key);
    public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    /// <summary>
    /// Clears memory only and leaves prefs.txt in place until the next Save, unlike Unity, which
    /// deletes the stored keys.
    /// </summary>
    public static void DeleteAll() => values = new();
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}
