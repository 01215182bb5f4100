// Stands in for the Unity engine, which is not here.
namespace UnityEngine;

public record struct Vector2(float x, float y) {
	public Vector2 normalized => Dot(this, this) > 1e-10f ? (1 / MathF.Sqrt(Dot(this, this))) * this : new();
	public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
	public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
	public static Vector2 operator *(float d, Vector2 a) => new(d * a.x, d * a.y);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public override string ToString() => $"({x:0.00}, {y:0.00})";
}

public record struct Vector3(float x, float y, float z) {
	public static Vector3 forward = new(0, 0, 1);
	public static Vector3 operator *(float d, Vector3 a) => new(d * a.x, d * a.y, d * a.z);
	public static Vector3 operator *(Vector3 a, float d) => d * a;
}

public record struct Quaternion(float x, float y, float z, float w) {
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		var s = MathF.Sin(angle * MathF.PI / 360);
		return new(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(angle * MathF.PI / 360));
	}
}

public static class Mathf {
	public const float Rad2Deg = 57.29578f;
	public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Time { public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f; }

public static class Input {
	public static string[] words = {};
	public static float GetAxis(string name) => float.Parse(Array.Find(words, w => w.StartsWith(name + "="))?.Substring(name.Length + 1) ?? "0");
	public static bool GetButtonDown(string name) => Array.IndexOf(words, name) >= 0;
}

public static class Application {
	public static int loadedLevel;
	/// <summary>
	/// This stub only prints, unlike Unity, which loads the level.
	/// </summary>
	public static void LoadLevel(int level) => Console.WriteLine($"level {level} loaded");
}

public class Object {
	public static GameObject Instantiate(GameObject original) {
		var g = new GameObject(original.name);
		g.components = original.components.ConvertAll(c => (Component)c.MemberwiseClone());
		g.components.ForEach(c => c.gameObject = g);
		g.SendMessage("Awake");
		return g;
	}
	/// <summary>
	/// This stub removes the object at once, unlike Unity, which destroys it after the current
	/// frame's update.
	/// </summary>
	public static void Destroy(GameObject obj) => GameObject.scene.Remove(obj);
}

public class GameObject {
	public static List<GameObject> scene = new();
	public string name;
	public bool activeSelf = true;
	internal List<Component> components = new();
	public GameObject(string name) { this.name = name; AddComponent<Transform>(); scene.Add(this); }
	public Transform transform => GetComponent<Transform>();
	public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
	public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
	/// <summary>
	/// This stub only sets the flag, so the object still gets messages, unlike Unity, which stops
	/// updating inactive objects.
	/// </summary>
	public void SetActive(bool value) => activeSelf = value;
	/// <summary>
	/// This stub silently skips components without a public method of that name, unlike Unity,
	/// which also calls non-public methods.
	/// </summary>
	public void SendMessage(string name, params object[] args) => components.ForEach(c => c.GetType().GetMethod(name)?.Invoke(c, args));
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {}

public class Transform : Component {
	public Transform parent;
	public Vector3 position;
	public Quaternion rotation = new(0, 0, 0, 1);
	public Vector3 right { get { var q = rotation; return new(1 - 2 * (q.y * q.y + q.z * q.z), 2 * (q.x * q.y + q.w * q.z), 2 * (q.x * q.z - q.w * q.y)); } }
	public Transform Find(string name) => GameObject.scene.Find(g => g.transform.parent == this && g.name == name)?.transform;
}

public class Rigidbody2D : Component { public Vector2 velocity; }

public class Collider2D : Component {}

public class Animator : Component {
	public string integer, trigger;
	public void SetInteger(string name, int value) => integer = name + " " + value;
	public void SetTrigger(string name) => trigger = name;
}

public record Collision2D(Collider2D collider, ContactPoint2D[] contacts);
public record struct ContactPoint2D(Vector2 normal);
