// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), written for this game's scripts: one
// loaded scene of GameObjects, the engine's messages to MonoBehaviours, Invoke and coroutines in scaled
// time, and a frame step that the start drives. Nothing is rendered; a Rigidbody only moves by its
// velocity. Engine is the stand-in's own loop, not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.EventSystems { }
namespace UnityEngine.Events { }
namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
	}

	public class Image : Component
	{
		public bool enabled = true;
	}
}

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 way = target - current;
			float distance = way.magnitude;
			return distance <= maxDistanceDelta ? target : current + way * (maxDistanceDelta / distance);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 twice = Cross(axis, v) * 2;
			return v + twice * q.w + Cross(axis, twice);
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		// Degrees, applied as the engine does: around z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Around(new Vector3(0, 1, 0), y) * Around(new Vector3(1, 0, 0), x) * Around(new Vector3(0, 0, 1), z);
		}

		static Quaternion Around(Vector3 axis, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float sin = (float)Math.Sin(half);
			return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, (float)Math.Cos(half));
		}

		static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		/// <summary>
		/// Values live only in this dictionary for the run, and only ints are kept. Unity's
		/// PlayerPrefs keep their values between runs.
		/// </summary>
		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// Stays LinuxPlayer unless code sets it. Unity reports the platform the player actually
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static void LoadLevel(string name)
		{
			Engine.nextScene = name;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Open URL: " + url);
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class Resources
	{
		// The prefabs are art: each is a blank placeholder named by its path, outside the scene.
		public static Object Load(string path)
		{
			// Any path, even one with no asset behind it, gives a new object here. Unity's
			// Resources.Load gives null for a path it cannot find.
			GameObject placeholder = new GameObject(path);
			Engine.objects.Remove(placeholder);
			return placeholder;
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj)
		{
			return obj is not null && !obj.destroyed;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject clone = Engine.Clone(original as GameObject, null);
			Engine.Refresh(clone);
			return (T)(Object)clone;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject clone = Engine.Clone(original as GameObject, null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Refresh(clone);
			return (T)(Object)clone;
		}

		public static void Destroy(Object obj)
		{
			// The cast means destroying a component, rather than a GameObject, throws
			// InvalidCastException here. Unity destroys just that component.
			Engine.doomed.Add((GameObject)obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject candidate in Engine.objects)
			{
				T found = candidate.activeInHierarchy ? candidate.GetComponent<T>() : null;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform = new Transform();
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Refresh(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Engine.Attach(this, component);
			Engine.Refresh(this);
			return component;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(candidate => candidate.name == name && candidate.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Copy()
		{
			// Fields are copied as they are, so a copy's field that points at the original's child
			// or component still points at the original. Unity's Instantiate redirects such
			// references to the matching copies.
			Component copy = (Component)MemberwiseClone();
			if (copy is MonoBehaviour script)
			{
				script.awake = script.live = script.started = false;
			}
			return copy;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		public void LookAt(Transform target)
		{
			Vector3 way = target.position - position;
			double pitch = -Math.Atan2(way.y, Math.Sqrt(way.x * way.x + way.z * way.z));
			double yaw = Math.Atan2(way.x, way.z);
			rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, live, started;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(this, time, () => Engine.Send(this, methodName));
		}

		public void StartCoroutine(string methodName)
		{
			// Only the method-name form exists here. A yield of anything but WaitForSeconds
			// schedules the routine at the current time, so within a step's timer loop it resumes
			// in that same step. Unity resumes such a yield in the next frame.
			Engine.Run(this, (IEnumerator)Engine.Send(this, methodName));
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		// One physics step (0.02 s) of the force on a body of unit mass, turned by the body's rotation.
		public void AddRelativeForce(Vector3 force)
		{
			velocity = velocity + transform.rotation * force * 0.02f;
		}

		public void AddRelativeForce(float x, float y, float z)
		{
			AddRelativeForce(new Vector3(x, y, z));
		}
	}

	public class Collider : Component
	{
	}

	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, double due, Action run)> timers = new List<(MonoBehaviour, double, Action)>();
		// Builds the named scene's objects; set by the start.
		public static Action<string> BuildScene;
		public static bool quit;
		internal static string nextScene;
		static bool loading;
		static double time;

		// Destroys the loaded scene, builds the named one, then wakes and starts its active scripts, as
		// the engine does before the new scene's first frame is seen.
		public static void Load(string scene)
		{
			foreach (GameObject old in objects.ToArray())
			{
				Remove(old);
			}
			timers.Clear();
			loading = true;
			BuildScene(scene);
			loading = false;
			Refresh();
			StartScripts();
		}

		static void StartScripts()
		{
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (script.live && !script.started)
				{
					script.started = true;
					Send(script, "Start");
				}
			}
		}

		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			StartScripts();
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (script.live && script.started)
				{
					Send(script, "Update");
				}
			}
			foreach (GameObject moving in objects.ToArray())
			{
				Rigidbody body = moving.GetComponent<Rigidbody>();
				Transform parent = moving.transform.parent;
				if (body != null && !body.isKinematic && moving.activeInHierarchy)
				{
					Vector3 step = body.velocity * Time.deltaTime;
					moving.transform.localPosition += parent == null ? step : Quaternion.Inverse(parent.rotation) * step;
				}
			}
			for (int next = NextDue(); next >= 0; next = NextDue())
			{
				var timer = timers[next];
				timers.RemoveAt(next);
				if (timer.owner)
				{
					timer.run();
				}
			}
			foreach (GameObject gone in doomed.ToArray())
			{
				Remove(gone);
			}
			doomed.Clear();
			if (nextScene != null)
			{
				string scene = nextScene;
				nextScene = null;
				Load(scene);
			}
		}

		// The engine's call of OnTriggerEnter on each live script of the trigger.
		public static void Trigger(GameObject trigger, Collider other)
		{
			foreach (Component component in trigger.components.ToArray())
			{
				if (component is MonoBehaviour script && script.live)
				{
					Send(script, "OnTriggerEnter", other);
				}
			}
		}

		static int NextDue()
		{
			int next = -1;
			for (int i = 0; i < timers.Count; i++)
			{
				if (timers[i].due <= time + 1e-4 && (next < 0 || timers[i].due < timers[next].due))
				{
					next = i;
				}
			}
			return next;
		}

		internal static void Schedule(MonoBehaviour owner, float delay, Action run)
		{
			timers.Add((owner, time + delay, run));
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				Schedule(owner, wait == null ? 0 : wait.seconds, () => Run(owner, routine));
			}
		}

		internal static object Send(MonoBehaviour script, string message, params object[] args)
		{
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void Attach(GameObject owner, Component component)
		{
			component.gameObject = owner;
			owner.components.Add(component);
			if (component is MonoBehaviour script)
			{
				scripts.Add(script);
			}
		}

		// Awake once and OnEnable each time a script's object, under root (or anywhere when root is
		// null), becomes active in the hierarchy.
		internal static void Refresh(GameObject root = null)
		{
			if (loading)
			{
				return;
			}
			foreach (MonoBehaviour script in scripts.ToArray())
			{
				if (root != null && !Within(script.transform, root))
				{
					continue;
				}
				if (script.destroyed || !script.gameObject.activeInHierarchy)
				{
					// Going inactive only stops a script from taking Update and triggers; no
					// OnDisable is sent, here or when its object is destroyed. Unity calls
					// OnDisable in both cases.
					script.live = false;
				}
				else if (!script.live)
				{
					script.live = true;
					if (!script.awake)
					{
						script.awake = true;
						Send(script, "Awake");
					}
					Send(script, "OnEnable");
				}
			}
		}

		static bool Within(Transform inner, GameObject root)
		{
			return inner != null && (inner.gameObject == root || Within(inner.parent, root));
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component component in original.components)
			{
				Attach(copy, component.Copy());
			}
			foreach (Transform child in original.transform.children)
			{
				Clone(child.gameObject, copy.transform);
			}
			return copy;
		}

		static void Remove(GameObject gone)
		{
			if (gone.destroyed)
			{
				return;
			}
			foreach (Transform child in gone.transform.children.ToArray())
			{
				Remove(child.gameObject);
			}
			gone.destroyed = true;
			objects.Remove(gone);
			foreach (Component component in gone.components)
			{
				component.destroyed = true;
				if (component is MonoBehaviour script && scripts.Remove(script) && script.awake)
				{
					Send(script, "OnDestroy");
				}
			}
		}
	}
}
