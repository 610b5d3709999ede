// Stand-in for UnityEngine, not Unity: objects, player loop, box physics, camera and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static readonly Vector3 zero, down = new(0, -1, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
    public float this[int i]
    {
        get => i == 0 ? x : i == 1 ? y : z;
        set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
    }
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Color { public static readonly Color green, red; }
public static class Mathf { public static float Abs(float f) => Math.Abs(f); }
public enum KeyCode { Space = 32 }
public enum ForceMode { Impulse = 1 }
public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }
public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }
public record WaitForSeconds(float seconds);
public class Collision { public GameObject gameObject; }

public static class Time { internal static float time; public static float deltaTime => 0.02f; }

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Log(message);
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}

// Set by the host; a key press or a click lasts one frame.
public static class Input
{
    public static float horizontal;
    public static KeyCode keyDown;
    public static bool leftClick;
    public static Vector3 mousePosition;
    /// <summary>
    /// Returns the set value clamped to [-1, 1] with no smoothing, and 0 for any other axis name,
    /// where Unity reads its configured axes.
    /// </summary>
    public static float GetAxis(string axisName) => axisName == "Horizontal" ? Math.Clamp(horizontal, -1, 1) : 0;
    public static bool GetKeyDown(KeyCode key) => key == keyDown;
    public static bool GetMouseButtonDown(int button) => button == 0 && leftClick;
}

public class Object
{
    /// <summary>
    /// Components are copied member by member, so list and object fields stay shared with the
    /// original, where Unity gives the copy its own serialized lists.
    /// </summary>
    public static GameObject Instantiate(GameObject original)
    {
        var copy = new GameObject(original.name) { tag = original.tag, isActive = false };
        copy.transform.position = original.transform.position;
        original.components.ForEach(c => copy.Add((Component)c.MemberwiseClone()));
        copy.SetActive(original.isActive);
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool isActive = true;
    public string name, tag = "Untagged";
    public readonly Transform transform;

    public GameObject(string name)
    {
        (this.name, transform) = (name, new Transform { gameObject = this });
        PlayerLoop.objects.Add(this);
    }

    [Obsolete]
    public bool active => isActive;

    /// <summary>
    /// Sends Awake at most once per component and never OnEnable or OnDisable, which Unity sends on
    /// each change.
    /// </summary>
    public void SetActive(bool value)
    {
        isActive = value;
        components.ToList().ForEach(c => PlayerLoop.Send(c, "Awake"));
    }

    public Component AddComponent(Type componentType) => Add((Component)Activator.CreateInstance(componentType));

    internal Component Add(Component component)
    {
        (component.gameObject, component.received) = (this, new());
        // No public list stays null, as in Unity.
        foreach (var field in component.GetType().GetFields().Where(f => typeof(IList).IsAssignableFrom(f.FieldType)))
            field.SetValue(component, field.GetValue(component) ?? Activator.CreateInstance(field.FieldType));
        components.Add(component);
        SetActive(isActive);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.objects.Where(o => o.isActive && o.tag == tag).ToArray();
}

public class Component : Object
{
    internal HashSet<string> received;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

/// <summary>
/// No rotation here: TransformDirection returns its input, where Unity rotates it by the transform.
/// </summary>
public class Transform : Component { public Vector3 position; public Vector3 TransformDirection(Vector3 direction) => direction; }

public class MonoBehaviour : Component { public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(routine); }
public class ScriptableObject : Object { }
public class TextMesh : Component { public string text; }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true, isKinematic;
    /// <summary>
    /// The mode is ignored and there is no mass: the force is added to velocity as is, which
    /// matches Unity's Impulse only at mass 1.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    public void MovePosition(Vector3 position) => transform.position = position;
}

public class BoxCollider : Component
{
    public Vector3 size = new(1, 1, 1);
    internal bool Holds(Vector3 point) => Enumerable.Range(0, 3).All(i => Math.Abs(point[i] - transform.position[i]) <= size[i] / 2);
    internal float[] Overlap(BoxCollider other) =>
        Enumerable.Range(0, 3).Select(i => (size[i] + other.size[i]) / 2 - Math.Abs(transform.position[i] - other.transform.position[i])).ToArray();
}

/// <summary>
/// Raycast samples 101 points and sees only box colliders, so it can miss a box thinner than one
/// step, where Unity casts exactly.
/// </summary>
public static class Physics
{
    // In a hundred steps; as in Unity, the box that holds the origin is no hit.
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
        PlayerLoop.Live<BoxCollider>().Any(box => !box.Holds(origin)
            && Enumerable.Range(0, 101).Any(i => box.Holds(origin + direction.normalized * (maxDistance * i / 100))));
}

// Perspective, facing +z, field of view 60, on a 1920x1080 screen.
public class Camera : Component
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        float halfHeight = position.z * MathF.Tan(MathF.PI / 6);
        return transform.position + new Vector3((position.x / 960 - 1) * halfHeight * 16 / 9, (position.y / 540 - 1) * halfHeight, position.z);
    }
}

// A frame is one fixed step of 0.02 s.
public static class PlayerLoop
{
    internal static List<GameObject> objects = new();
    static List<(IEnumerator routine, float at)> routines = new();
    static HashSet<(BoxCollider, BoxCollider)> touching = new();

    public static void Run(int frames)
    {
        for (int frame = 0; frame < frames; frame++)
        {
            Live<Component>().ForEach(c => Send(c, "Start"));
            Live<Component>().ForEach(c => Send(c, "FixedUpdate"));
            Step();
            Live<Component>().ForEach(c => Send(c, "Update"));
            var due = routines.Where(r => Time.time >= r.at).ToList();
            routines = routines.Except(due).ToList();
            due.ForEach(r => Resume(r.routine));
            (Input.keyDown, Input.leftClick) = (default, false);
            Time.time += Time.deltaTime;
        }
    }

    internal static void Clear() => (objects, routines, touching) = (new(), new(), new());

    internal static List<T> Live<T>() => objects.Where(o => o.isActive).SelectMany(o => o.components).OfType<T>().ToList();

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime)));
    }

    internal static void Send(Component component, string message, params object[] args)
    {
        if (component.gameObject.isActive && (message is not ("Awake" or "Start") || component.received.Add(message)))
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);
    }

    // Pushes each body out of the colliders that have no Rigidbody.
    static void Step()
    {
        var boxes = Live<BoxCollider>();
        foreach (var body in Live<Rigidbody>().Where(b => !b.isKinematic))
        {
            if (body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;
            body.transform.position += body.velocity * Time.deltaTime;
            var box = body.GetComponent<BoxCollider>();
            foreach (var wall in boxes.Where(b => box != null && b.GetComponent<Rigidbody>() == null))
            {
                var overlap = box.Overlap(wall);
                int axis = Array.IndexOf(overlap, overlap.Min());
                float push = box.transform.position[axis] < wall.transform.position[axis] ? -overlap[axis] : overlap[axis];
                if (overlap[axis] <= 0) continue;
                body.transform.position[axis] += push;
                if (body.velocity[axis] * push < 0) body.velocity[axis] = 0;
            }
        }
        // OnCollisionEnter when two colliders start to touch.
        var now = boxes.SelectMany(a => boxes.Where(b => b != a && a.Overlap(b).Min() > -1e-3f).Select(b => (a, b))).ToHashSet();
        // Sent for any two boxes that start to touch, with or without a Rigidbody, where Unity
        // needs a non-kinematic Rigidbody in the pair.
        foreach (var (a, b) in now.Except(touching).ToList())
            a.gameObject.components.ToList().ForEach(c => Send(c, "OnCollisionEnter", new Collision { gameObject = b.gameObject }));
        touching = now;
    }
}
