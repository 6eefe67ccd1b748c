// A stand-in for the Unity engine: what SlimeMove uses, and a frame loop.
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
    public Vector2 normalized => MathF.Sqrt(x * x + y * y) is var m && m > 1e-5f ? this / m : new(0, 0);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y) => (this.x, this.y) = (x, y);
}

public static class Mathf
{
    // Halves to even, as in Unity.
    public static float Round(float f) => MathF.Round(f);
}

public static class Time
{
    /// <summary>
    /// This field can be set here, while Unity's Time.time is read-only.
    /// </summary>
    public static float time;
}

public class Transform
{
    public Vector3 position;
}

public class GameObject
{
    public string tag;
    public Transform transform = new();
    internal List<Component> components = new();
    public GameObject(string tag = null)
    {
        this.tag = tag;
        Engine.objects.Add(this);
    }
    public T AddComponent<T>() where T : Component, new()
    {
        components.Add(new T { gameObject = this });
        return (T)components[^1];
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// A tag that no object has, or one that is not defined, gives null in this stub, unlike Unity,
    /// which throws for an undefined tag.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(g => g.tag == tag);
}

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Rigidbody2D : Component
{
    /// <summary>
    /// Bodies here move only by velocity times dt, with no gravity or collisions, unlike Unity's
    /// Rigidbody2D.
    /// </summary>
    public Vector2 velocity;
}

public class SpriteRenderer : Component
{
    public bool flipX;
}

public class Animator : Component
{
    private Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

public class MonoBehaviour : Component
{
    internal bool started;
    internal List<(float due, string method)> invokes = new();
    public void Invoke(string methodName, float time) => invokes.Add((Time.time + time, methodName));
    internal void Call(string name) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public
        | BindingFlags.NonPublic)?.Invoke(this, null);
}

public static class Engine
{
    public static List<GameObject> objects = new();

    // A frame: Start once, due Invokes (1e-4 s leeway for float sums), Update, then bodies move.
    public static void Frame(float dt)
    {
        foreach (var b in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
        {
            if (!b.started)
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var i in b.invokes.Where(i => i.due <= Time.time + 1e-4f).ToList())
            {
                b.invokes.Remove(i);
                b.Call(i.method);
            }
            b.Call("Update");
        }
        foreach (var rb in objects.SelectMany(g => g.components.OfType<Rigidbody2D>()))
        {
            rb.transform.position.x += rb.velocity.x * dt;
            rb.transform.position.y += rb.velocity.y * dt;
        }
        Time.time += dt;
    }
}
