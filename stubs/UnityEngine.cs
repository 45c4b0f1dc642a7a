// A plain stand-in for the Unity engine, written for this project: what src/ and the start call.
using System.Reflection;

namespace UnityEngine;

public class HideInInspectorAttribute : Attribute { }

public class SerializeFieldAttribute : Attribute { }

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public record struct Vector2(float x, float y)
{
    public static Vector2 down => new(0, -1);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 down => new(0, -1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public class Object
{
    public string name;
    /// <summary>
    /// Only a null reference is false here, while Unity also treats a destroyed object as false.
    /// </summary>
    public static implicit operator bool(Object o) => o is not null;
    public static void Destroy(Object o) => Engine.destroyed.Add(o);
    public static T FindObjectOfType<T>() => Engine.Active<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public static List<GameObject> scene = new();
    public string tag;
    public int layer;
    public Transform transform => GetComponent<Transform>();
    public bool activeSelf = true;
    internal List<Component> components = new();

    public GameObject()
    {
        AddComponent<Transform>();
        scene.Add(this);
    }

    /// <summary>
    /// Only sets the flag; Unity also calls OnEnable or OnDisable.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string value) => tag == value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        Engine.Send(component, "Awake");
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition, localScale = new(1, 1, 1);

    public Vector3 position
    {
        get => parent ? parent.position + new Vector3(localPosition.x * parent.localScale.x, localPosition.y * parent.localScale.y, 0) : localPosition;
        // The setter ignores the parent and writes the local position, while Unity converts the
        // world position into parent space.
        set => localPosition = value;
    }
}

public static class Time
{
    public static float fixedDeltaTime = 0.02f, timeScale = 1;
}

public enum KeyCode { Space, Escape, LeftArrow, RightArrow }

public static class Input
{
    public static HashSet<KeyCode> held = new();
    public static bool GetKey(KeyCode key) => held.Contains(key);
    /// <summary>
    /// The axis name is ignored and the value jumps straight to -1, 0 or 1, unlike Unity's smoothed
    /// Horizontal axis.
    /// </summary>
    public static float GetAxis(string axis) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public class Animator : Component
{
    public void SetBool(string name, bool value) { }
    public void SetFloat(string name, float value) { }
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    public AudioClip clip;
    public void Play() => PlayClipAtPoint(clip, transform.position, 1);
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Console.WriteLine($"sound: {clip.name}");
}

public enum Color { red }

public static class Gizmos
{
    public static Color color;
    public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"gizmo: {from.x} {from.y} to {to.x} {to.y} {color}");
}

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// Raises quitting at once and does not end the program, unlike Unity.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

public class Collider2D : Component
{
    public Vector2 size = new(1, 1), offset;
    public bool isTrigger;
    internal Vector2 Min => new(transform.position.x + offset.x - size.x / 2, transform.position.y + offset.y - size.y / 2);
    internal Vector2 Max => new(Min.x + size.x, Min.y + size.y);
}

public class Collision2D
{
    public GameObject gameObject;
}

public struct RaycastHit2D
{
    public Collider2D collider;
    public static implicit operator bool(RaycastHit2D hit) => hit.collider;
}

public struct LayerMask
{
    public int value;
    public static implicit operator LayerMask(int value) => new() { value = value };
}

public static class Physics2D
{
    static HashSet<(Collider2D, Collider2D)> touching = new();

    static IEnumerable<Collider2D> Boxes(LayerMask mask) => Engine.Active<Collider2D>().Where(c => (mask.value & 1 << c.gameObject.layer) != 0);

    static bool Overlap(Collider2D a, Vector2 min, Vector2 max, float margin) =>
        a.Min.x < max.x + margin && min.x < a.Max.x + margin && a.Min.y < max.y + margin && min.y < a.Max.y + margin;

    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, LayerMask mask)
    {
        var end = new Vector2(origin.x + direction.x * distance, origin.y + direction.y * distance);
        // Tests boxes against the ray's bounding box and returns the first in scene order, while
        // Unity returns the nearest hit.
        return new() { collider = Boxes(mask).FirstOrDefault(c => Overlap(c, new(Math.Min(origin.x, end.x), Math.Min(origin.y, end.y)), new(Math.Max(origin.x, end.x), Math.Max(origin.y, end.y)), 0)) };
    }

    public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask mask) => Boxes(mask).FirstOrDefault(c =>
        Math.Pow(point.x - Math.Clamp(point.x, c.Min.x, c.Max.x), 2) + Math.Pow(point.y - Math.Clamp(point.y, c.Min.y, c.Max.y), 2) <= radius * radius);

    internal static void Step(float dt)
    {
        var boxes = Engine.Active<Collider2D>();
        var bodies = boxes.Where(c => c.GetComponent<Rigidbody2D>()).ToList();
        var solids = boxes.Except(bodies).Where(c => !c.isTrigger).ToList();
        foreach (var box in bodies)
        {
            var body = box.GetComponent<Rigidbody2D>();
            body.velocity = body.velocity with { y = body.velocity.y - 9.81f * dt };
            foreach (var d in new[] { new Vector3(body.velocity.x * dt, 0, 0), new Vector3(0, body.velocity.y * dt, 0) })
            {
                box.transform.position += d;
                if (solids.Any(s => Overlap(box, s.Min, s.Max, 0)))
                {
                    box.transform.position += d * -1;
                    body.velocity = d.x != 0 ? body.velocity with { x = 0 } : body.velocity with { y = 0 };
                }
            }
        }
        var now = bodies.SelectMany(a => boxes.Where(b => a.gameObject != b.gameObject && Overlap(a, b.Min, b.Max, 0.01f)).SelectMany(b => new[] { (a, b), (b, a) })).ToHashSet();
        foreach (var (a, b) in now.Except(touching))
        {
            bool trigger = a.isTrigger || b.isTrigger;
            a.gameObject.components.ForEach(c => Engine.Send(c, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D { gameObject = b.gameObject }));
        }
        touching = now;
    }
}

public static class Engine
{
    internal static List<Object> destroyed = new();
    static HashSet<MonoBehaviour> started = new();

    internal static List<T> Active<T>() => GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToList();

    public static void Frame()
    {
        if (Time.timeScale > 0)
        {
            Send("FixedUpdate");
            Physics2D.Step(Time.fixedDeltaTime);
        }
        // Start runs after FixedUpdate on a behaviour's first frame, while Unity calls Start
        // before it.
        Active<MonoBehaviour>().Where(started.Add).ToList().ForEach(b => Send(b, "Start"));
        Send("Update");
        GameObject.scene.RemoveAll(destroyed.Contains);
        destroyed.Clear();
    }

    public static void Send(string message) => Active<MonoBehaviour>().ForEach(b => Send(b, message));

    internal static void Send(Component component, string message, params object[] args) =>
        component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, args);
}
