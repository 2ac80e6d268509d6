// Stand-in for the Unity engine (UnityEngine), not Unity itself: only the members that the scripts
// use, and Engine, the engine's part that runs them. It keeps the scene's objects and sends the
// scripts their messages frame by frame, on the input that the host (example/) gives. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return (object)o != null; }

		public static Object Instantiate(Object original)
		{
			Engine.Say("Instantiate " + original.name);
			return new GameObject(original.name + "(Clone)");
		}

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }

		public void StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true, kept;
		public Transform transform;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene) Engine.objects.Add(this);
		}

		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find(string name) { return Engine.objects.LastOrDefault(o => o.name == name && o.activeInHierarchy); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.Awake((MonoBehaviour)(object)c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was && !activeInHierarchy) Engine.SendAll(this, "OnDisable");
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Texture texture;

		// Position is a share (0 to 1) of the screen; pixelInset is added in pixels.
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Component { }
	public class Collider : Component { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class TextAsset : Object { public string text; }

	public class AudioSource : Component
	{
		public bool isPlaying = true;

		public void Stop()
		{
			isPlaying = false;
			Engine.Say(name + ": sound stopped");
		}
	}

	// Looks along +z from z = 0; a screen point maps to its share (0 to 1) of the screen's width and height.
	public class Camera : Component
	{
		public static Camera main = new Camera();

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x / Screen.width, position.y / Screen.height, 0), new Vector3(0, 0, 1)); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit { public Collider collider; }

	public static class Physics
	{
		// A collider is a box around its object (position, localScale); rays run along +z only, as the camera's do.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<Collider>()))
			{
				Vector3 p = o.transform.position, s = o.transform.localScale;
				float distance = p.z - s.z / 2 - ray.origin.z;
				if (Math.Abs(ray.origin.x - p.x) <= s.x / 2 && Math.Abs(ray.origin.y - p.y) <= s.y / 2 && distance >= 0 && distance <= maxDistance)
				{
					maxDistance = distance;
					hitInfo.collider = o.GetComponent<Collider>();
				}
			}
			return hitInfo.collider;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
		public override string ToString() { return string.Format("({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height); }
	}

	public static class Screen
	{
		public const int width = 800, height = 480;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static bool held, down, up;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	// Saved values, held in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void OpenURL(string url) { Engine.Say("Open URL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Say(message + ""); }
		public static void LogError(object message) { Engine.Say("Error: " + message); }
	}

	public static class Time
	{
		public static float time { get { return Engine.frame / Engine.framesPerSecond; } }
	}

	// Finds <path>.* in the Resources folder beside the built library: an image is a Texture2D, an
	// XML file a TextAsset, anything else an object to instantiate.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Resources");
			string file = Directory.GetFiles(folder, path + ".*").FirstOrDefault();
			if (file == null) return null;
			switch (Path.GetExtension(file))
			{
				case ".png": return new Texture2D { name = path };
				case ".xml": return new TextAsset { name = path, text = File.ReadAllText(file) };
				default: return new GameObject(path, false);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Unity's bridge to the device's Java classes: here each call is only printed.
	public class AndroidJavaObject
	{
		string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Engine.Say("Java: new " + className);
		}

		public void Call(string methodName, params object[] args) { Engine.Say("Java: " + className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
	}

	/// <summary>
	/// The engine's own part: the scene's objects, the frame loop that sends the scripts their
	/// messages, the input that the host gives, and the queue of answers for a later frame.
	/// </summary>
	public static class Engine
	{
		public const float framesPerSecond = 20;
		public static Action<string> buildScene;
		public static string loadedLevel;
		public static List<string> output = new List<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static int frame;
		internal static string levelToLoad;
		static GameObject pressed;
		static List<Action> later = new List<Action>();
		static List<MonoBehaviour> toAwake;
		static List<Tuple<MonoBehaviour, IEnumerator, float>> routines = new List<Tuple<MonoBehaviour, IEnumerator, float>>();

		public static IEnumerable<GameObject> scene { get { return objects; } }

		public static void Say(string line)
		{
			output.Add(line);
			Console.WriteLine(line);
		}

		// An answer from a plug-in or the device: it arrives at the start of the next frame.
		public static void Later(Action answer) { later.Add(answer); }

		// Objects not kept by DontDestroyOnLoad are destroyed; the host builds the new scene, then each
		// of its scripts is sent Awake.
		public static void LoadScene(string name)
		{
			foreach (GameObject o in objects.Where(o => !o.kept).ToList())
			{
				if (o.activeInHierarchy) SendAll(o, "OnDisable");
				objects.Remove(o);
			}
			loadedLevel = name;
			toAwake = new List<MonoBehaviour>();
			buildScene(name);
			List<MonoBehaviour> built = toAwake;
			toAwake = null;
			foreach (MonoBehaviour b in built) Send(b, "Awake");
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (toAwake != null) toAwake.Add(b);
			else Send(b, "Awake");
		}

		public static void Frame()
		{
			List<Action> answers = later;
			later = new List<Action>();
			foreach (Action answer in answers) answer();
			List<MonoBehaviour> scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in scripts.Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			if (Input.down && (pressed = Under(Input.mousePosition))) SendAll(pressed, "OnMouseDown");
			if (Input.up && pressed) SendAll(pressed, "OnMouseUp");
			foreach (MonoBehaviour b in scripts.Where(b => b.gameObject.activeInHierarchy && objects.Contains(b.gameObject)))
				Send(b, "Update");
			foreach (var r in routines.Where(r => Time.time >= r.Item3).ToList())
			{
				routines.Remove(r);
				if (objects.Contains(r.Item1.gameObject)) Step(r.Item1, r.Item2);
			}
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				LoadScene(name);
			}
			frame++;
			Input.down = Input.up = false;
			Input.keys.Clear();
		}

		// Runs a coroutine to its next yield; after WaitForSeconds it resumes once that time has passed.
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add(Tuple.Create(owner, routine, Time.time + (wait != null ? wait.seconds : 1 / framesPerSecond)));
		}

		// The top object whose GUITexture holds the point, else the nearest collider on the camera's ray.
		static GameObject Under(Vector3 point)
		{
			GameObject found = objects.LastOrDefault(o => o.activeInHierarchy && o.guiTexture && o.guiTexture.GetScreenRect().Contains(point));
			RaycastHit hit;
			if (!found && Physics.Raycast(Camera.main.ScreenPointToRay(point), out hit, float.MaxValue)) found = hit.collider.gameObject;
			return found;
		}

		// Calls a message on a script, private or public, as Unity does; false where it has none.
		static bool Send(Component c, string method, params object[] args)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			if (m != null) m.Invoke(m.IsStatic ? null : c, BindingFlags.DoNotWrapExceptions, null, args, null);
			return m != null;
		}

		internal static bool SendAll(GameObject o, string method, params object[] args)
		{
			bool found = false;
			foreach (Component c in o.components.ToList()) found |= Send(c, method, args);
			return found;
		}

		// What another script or the device sends an object, as Unity's SendMessage does.
		public static bool SendMessage(string objectName, string method, params object[] args)
		{
			GameObject o = GameObject.Find(objectName);
			return o && SendAll(o, method, args);
		}

		public static void Touch(GameObject trigger, GameObject other)
		{
			SendAll(trigger, "OnTriggerEnter", other.GetComponent<Collider>());
			Frame();
		}

		public static void Press(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.held = Input.down = true;
			Frame();
		}

		public static void Release(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.held = false;
			Input.up = true;
			Frame();
		}

		public static void Click(float x, float y)
		{
			Press(x, y);
			Release(x, y);
		}

		public static void Drag(float x1, float y1, float x2, float y2)
		{
			Press(x1, y1);
			Input.mousePosition = new Vector3(x2, y2, 0);
			Frame();
			Release(x2, y2);
		}

		public static void Key(KeyCode key)
		{
			Input.keys.Add(key);
			Frame();
		}

		public static void Wait(float seconds)
		{
			for (int n = (int)Math.Round(seconds * framesPerSecond); n > 0; n--) Frame();
		}

		// A new run of the program: no objects, answers, coroutines, output or time (saved values stay).
		public static void Reset()
		{
			objects.Clear();
			later.Clear();
			routines.Clear();
			output.Clear();
			Input.keys.Clear();
			Input.held = Input.down = Input.up = false;
			frame = 0;
			levelToLoad = null;
			pressed = null;
		}
	}
}
