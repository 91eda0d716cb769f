// Stand-in for the Unity engine: only what the game's scripts call, and the host's side (Engine)
// that the example and the tests drive. One static list of GameObjects is the loaded scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Without a delay the object is removed at once here; Unity defers destruction until the
		/// end of the current frame.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj == null) return;
			if (t > 0f) Engine.Later(t, () => Destroy(obj));
			else if (obj is GameObject go) Engine.Remove(go);
			else if (obj is Component c) c.gameObject.components.Remove(c);
		}

		/// <summary>
		/// Copies only the object's own components, shallowly, ignores the rotation and calls no
		/// Awake; Unity clones the whole child hierarchy and wakes the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (var c in source.components.Skip(1))
			{
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			copy.transform.position = position;
			copy.transform.localScale = source.transform.localScale;
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Component => Engine.Live<T>().FirstOrDefault();

		internal void Call(string method, object value = null)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)components[0];
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.Scene.Add(this);
		}

		/// <summary>
		/// Only the flag changes; no OnEnable or OnDisable runs, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			c.Call("Awake");
			return c;
		}

		public static GameObject Find(string name) => Engine.Scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		/// <summary>
		/// Calls the method on each component that has it and silently skips the rest; Unity
		/// reports an error when nothing receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToList()) c.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Engine.Later(time, () => Call(methodName));
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		/// <summary>
		/// Here localPosition is the world position, parent or not; in Unity it is relative to the
		/// parent.
		/// </summary>
		public Vector3 localPosition { get => position; set => position = value; }
		public Transform parent { get; private set; }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p)
		{
			parent = p;
			p?.children.Add(this);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
	}

	public struct Quaternion
	{
		public static Quaternion identity => default;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		internal float fallSpeed;
	}

	public class Camera : Behaviour
	{
		public static Camera main => FindObjectOfType<Camera>();
		/// <summary>
		/// A fixed 100 pixels per world unit, whatever the camera: screen (300, 900) is world (3,
		/// 9).
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x / 100f, p.y / 100f, p.z);
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), new Vector3(0f, 0f, 1f));
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// Ignores the ray's direction and maxDistance: it hits the active box whose unrotated x, y
		/// extent holds the origin, lowest z first.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { transform = Engine.Live<BoxCollider>().Where(b => Holds(b, ray.origin))
				.OrderBy(b => b.transform.position.z).FirstOrDefault()?.transform };
			return hit.transform != null;
		}

		static bool Holds(BoxCollider box, Vector3 p)
		{
			Vector3 c = box.transform.position, s = box.transform.localScale;
			return Math.Abs(p.x - c.x) <= box.size.x * s.x / 2f && Math.Abs(p.y - c.y) <= box.size.y * s.y / 2f;
		}
	}

	public static class Input
	{
		internal static bool held, heldBefore;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonUp(int button) => button == 0 && heldBefore && !held;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() => Console.WriteLine("Play " + clip.name);
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => Console.WriteLine(FormattableString.Invariant($"PlayOneShot {clip.name} {volumeScale}"));
	}

	// The host's side: the scene, the clock, the pointer and Unity's player loop.
	public static class Engine
	{
		public static readonly List<GameObject> Scene = new List<GameObject>();
		static readonly List<(float at, Action run)> due = new List<(float, Action)>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static GameObject pressed;

		internal static void Later(float t, Action run) => due.Add((Time.time + t, run));
		internal static List<T> Live<T>() where T : class => Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToList();

		internal static void Remove(GameObject go)
		{
			Scene.Remove(go);
			for (int i = 0; i < go.transform.childCount; i++) Remove(go.transform.GetChild(i).gameObject);
		}

		// An object of that name, active or not.
		public static GameObject Find(string name) => Scene.FirstOrDefault(g => g.name == name);

		public static void Reset()
		{
			Scene.Clear();
			due.Clear();
			started.Clear();
			pressed = null;
			Time.time = Time.deltaTime = 0f;
			Input.mousePosition = default;
			Input.held = Input.heldBefore = false;
		}

		public static void Frame(float deltaTime, Vector3 mouse, bool held)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.mousePosition = mouse;
			Input.heldBefore = Input.held;
			Input.held = held;
			if (held && !Input.heldBefore && Physics.Raycast(Camera.main.ScreenPointToRay(mouse), out var hit, 100f))
			{
				pressed = hit.transform.gameObject;
				pressed.SendMessage("OnMouseDown");
			}
			pressed?.SendMessage(held ? "OnMouseDrag" : "OnMouseUp");
			if (!held) pressed = null;
			foreach (var body in Live<Rigidbody>().Where(b => !b.isKinematic))
			{
				body.fallSpeed += 9.81f * deltaTime;
				body.transform.position.y -= body.fallSpeed * deltaTime;
			}
			foreach (var b in Live<MonoBehaviour>().Where(b => b.enabled))
			{
				if (started.Add(b)) b.Call("Start");
				b.Call("Update");
			}
			var now = due.FindAll(d => d.at <= Time.time + 1e-4f);
			due.RemoveAll(now.Contains);
			now.ForEach(d => d.run());
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Only prints the index; no scene is loaded, unlike Unity.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) => Console.WriteLine("LoadScene " + sceneBuildIndex);
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour { }
}
