// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.SceneManagement).
// Not Unity: only the members that the game's scripts, the example and the tests call, written from those calls.
// A scene is a list of objects; Host.Frame runs one frame (Starts, Updates, LateUpdates, coroutines, plain touch
// physics, timed destroys, a pending scene load). Nothing is drawn and nothing is heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => FormattableString.Invariant($"({x:0.0}, {y:0.0})");
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// Only an exact zero length gives zero here; Unity returns zero for any length up to 1e-5.
		/// </summary>
		public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		internal N.Vector3 Num => new N.Vector3(x, y, z);
		public override string ToString() => FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})");
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		N.Quaternion Num => new N.Quaternion(x, y, z, w);
		static Quaternion Of(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
		const float Rad = MathF.PI / 180;

		// Unity's order: z, then x, then y, about the world's axes.
		public static Quaternion Euler(float x, float y, float z) => Of(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
		public Vector3 eulerAngles => new Vector3(Deg(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
			Deg(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Deg(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
		static float Deg(float radians) => (radians / Rad + 360) % 360;
		public static Quaternion Inverse(Quaternion q) => Of(N.Quaternion.Inverse(q.Num));
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Of(N.Quaternion.Slerp(a.Num, b.Num, Math.Clamp(t, 0, 1)));
		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			N.Vector3 a = N.Vector3.Normalize(from.Num), b = N.Vector3.Normalize(to.Num), axis = N.Vector3.Cross(a, b);
			float angle = MathF.Acos(Math.Clamp(N.Vector3.Dot(a, b), -1, 1));
			return axis.LengthSquared() < 1e-12f ? (angle < 1 ? identity : Euler(180, 0, 0)) : Of(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => Of(a.Num * b.Num);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = N.Vector3.Transform(v.Num, q.Num);
			return new Vector3(r.X, r.Y, r.Z);
		}
		// Equal when they turn alike, as Unity compares them: by their dot product.
		public static bool operator ==(Quaternion a, Quaternion b) => N.Quaternion.Dot(a.Num, b.Num) > 0.999999f;
		public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
		public override bool Equals(object o) => o is Quaternion q && this == q;
		public override int GetHashCode() => 0;
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		static bool Gone(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		// Copies the object with its children and components into the scene; references inside the original point at their copies.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			var copy = Copy(original, null, copies);
			copy.name = original.name + "(Clone)";
			foreach (var pair in copies)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						var value = field.GetValue(pair.Key);
						field.SetValue(pair.Value, value is Object o && copies.TryGetValue(o, out var mapped) ? mapped : value);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (var component in original.components.Where(c => !(c is Transform)))
				copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
			foreach (var child in original.transform.children)
				Copy(child.gameObject, copy.transform, copies);
			return copy;
		}

		// Removes the object and its children at the end of the frame, or after t seconds of game time.
		public static void Destroy(Object obj, float t = 0) => Host.destroys.Add(((GameObject)obj, Time.time + t));
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public bool active => activeSelf;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		// A new object joins the loaded scene.
		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Host.scene.Add(this);
		}

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() => Attach(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// This searches inactive objects too; Unity's GetComponentInChildren without arguments
		/// finds components only on active objects.
		/// </summary>
		public T GetComponentInChildren<T>() => GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		internal static IEnumerable<GameObject> Live => Host.scene.Where(g => g.activeInHierarchy);
		public static GameObject Find(string name) => Live.FirstOrDefault(g => g.name == name);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		/// <summary>
		/// Any tag works here, and an unmatched one gives null or an empty array; Unity throws for
		/// a tag not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Live.FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Live.Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the routine up to its first yield at once; the frame loop goes on with it.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(coroutine);
			Host.Step(coroutine);
			return coroutine;
		}

		// Stops only a routine started with that same enumerator.
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var coroutine in Host.coroutines.Where(c => c.routine == routine))
				coroutine.done = true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resume;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;
		public Transform GetChild(int index) => children[index];
		public void Rotate(float x, float y, float z) => localRotation *= Quaternion.Euler(x, y, z);

		// Turns the forward axis towards the target, keeping the world's up.
		public void LookAt(Transform target)
		{
			var d = (target.position - position).normalized;
			rotation = Quaternion.Euler(-MathF.Asin(d.y) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
		}
	}

	// The stand-in keeps a rect's centre on the screen in anchoredPosition.
	public class RectTransform
	{
		public Vector2 sizeDelta, anchoredPosition;
	}

	public static class RectTransformUtility
	{
		/// <summary>
		/// Always succeeds and ignores camera, size and pivot; Unity's maps the point through the
		/// camera and returns false when it misses the rect's plane.
		/// </summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = new Vector2(screenPoint.x - rect.anchoredPosition.x, screenPoint.y - rect.anchoredPosition.y);
			return true;
		}
	}

	public class Camera : Behaviour { }
	public class Animation : Behaviour { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying never turns false here; Unity's goes back to false when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	// Plain physics: bodies move by their velocity, no gravity; two bodies within 1.5 units touch.
	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public void AddForce(Vector3 force) => velocity = velocity + force / mass * Host.step;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		// No keyboard here.
		public static float GetAxis(string axisName) => 0;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(string name) => Host.pending = SceneManager.IndexOf(name);
		public static void LoadLevel(int index) => Host.pending = index;
		/// <summary>
		/// Prints the URL instead of opening it, as Unity does.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
		public static void Quit()
		{
			// Unity's Quit ends the player; here a line is printed and Host.quit set, so the host
			// stops after its current frame.
			Console.WriteLine("quit");
			Host.quit = true;
		}
	}

	// Kept between runs in a text file, key=value a line: $PLAYERPREFS, else playerprefs.txt here.
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
				if (path != file)
				{
					file = path;
					values = (File.Exists(path) ? File.ReadAllLines(path) : new string[0])
						.Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
				}
				return values;
			}
		}

		/// <summary>
		/// Every set rewrites the whole file at once; Unity keeps changes in memory until
		/// PlayerPrefs.Save or a normal quit.
		/// </summary>
		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key) => Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0;
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";
		public static void SetString(string key, string value) => Set(key, value);
	}

	// Stand-in only: what the host program calls to run the game.
	public static class Host
	{
		public const float step = 0.02f;
		public static bool quit;
		internal static int? pending;
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(Rigidbody, Rigidbody)> touching = new HashSet<(Rigidbody, Rigidbody)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Takes an object the host built out of the scene: a prefab, an asset that only Instantiate copies.
		public static GameObject Prefab(GameObject obj)
		{
			Remove(obj, false);
			return obj;
		}

		static void Remove(GameObject obj, bool destroy)
		{
			scene.Remove(obj);
			obj.destroyed |= destroy;
			foreach (var child in obj.transform.children)
				Remove(child.gameObject, destroy);
		}

		internal static void Clear()
		{
			foreach (var obj in scene)
				obj.destroyed = true;
			scene.Clear();
			coroutines.Clear();
			destroys.Clear();
			started.Clear();
			touching.Clear();
			pending = null;
		}

		static bool Runs(MonoBehaviour b) => !b.gameObject.destroyed && b.gameObject.activeInHierarchy && b.enabled;
		static List<MonoBehaviour> Running() => GameObject.Live.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(Runs).ToList();

		// Unity messages are private methods found by name; an exception is logged and the frame goes on.
		static void Send(MonoBehaviour b, string message, params object[] args)
		{
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out var method))
				messages[key] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(b.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}

		internal static void Step(Coroutine c)
		{
			try
			{
				// Any yielded value other than WaitForSeconds, a nested coroutine included, waits
				// one frame here; Unity waits for a nested coroutine to finish.
				if (!c.routine.MoveNext())
					c.done = true;
				else
					c.resume = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
			}
			catch (Exception e)
			{
				c.done = true;
				Console.Error.WriteLine(c.owner.GetType().Name + " coroutine: " + e);
			}
		}

		// One frame of Host.step seconds, scaled by Time.timeScale.
		public static void Frame()
		{
			// Only Start, Update, LateUpdate and OnCollisionEnter are sent in this stub; Unity
			// also sends Awake, OnEnable, FixedUpdate and more.
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			// All Starts, also of what appears meanwhile, before any Update.
			List<MonoBehaviour> fresh;
			while ((fresh = Running().Where(b => !started.Contains(b)).ToList()).Count > 0)
				foreach (var b in fresh.Where(b => Runs(b) && started.Add(b)))
					Send(b, "Start");
			var all = Running();
			foreach (var b in all.Where(Runs))
				Send(b, "Update");
			foreach (var b in all.Where(Runs))
				Send(b, "LateUpdate");
			foreach (var c in coroutines.ToList())
				if (!c.done && (c.owner.gameObject.destroyed || !c.owner.gameObject.activeInHierarchy))
					c.done = true;
				else if (!c.done && Time.time >= c.resume)
					Step(c);
			coroutines.RemoveAll(c => c.done);
			Physics();
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				Remove(d.obj, true);
			}
			if (pending is int level)
				SceneManager.Load(level);
		}

		static void Physics()
		{
			var bodies = GameObject.Live.Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null).ToList();
			foreach (var body in bodies)
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			var now = new HashSet<(Rigidbody, Rigidbody)>();
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
				{
					Rigidbody a = bodies[i], b = bodies[j];
					// A touch needs only two Rigidbodies with centres under 1.5 apart and no
					// Collider, and the bodies keep their velocity and pass through each other,
					// whereas Unity needs colliders and pushes bodies apart.
					if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || Vector3.Distance(a.transform.position, b.transform.position) >= 1.5f)
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
					{
						Touch(a, b);
						Touch(b, a);
					}
				}
			touching = now;
		}

		static void Touch(Rigidbody self, Rigidbody other)
		{
			Vector3 from = other.transform.position, to = self.transform.position;
			var normal = (to - from).magnitude > 0 ? (to - from).normalized : Vector3.up;
			var collision = new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { point = (from + to) / 2, normal = normal } } };
			foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				Send(b, "OnCollisionEnter", collision);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// The scenes the host registers, by build index; Application.LoadLevel asks for them by name or index.
	public static class SceneManager
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();

		public static void AddScene(string name, Action build) => scenes.Add((name, build));
		internal static int IndexOf(string name) => scenes.FindIndex(s => s.name == name);

		// Stand-in only: the old scene's objects go and the scene is built now.
		public static void Load(int index)
		{
			Host.Clear();
			Application.loadedLevel = index;
			scenes[index].build();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public RectTransform rectTransform { get; } = new RectTransform();
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
		public Camera pressEventCamera;
	}

	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
