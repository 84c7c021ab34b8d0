// Stand-in for the Unity 4 engine (UnityEngine): objects, components, transforms, the frame loop,
// level loading, time, logging, resources and the screen. Not the engine: a plain replacement with
// the members that the game and its host call. Engine is the host's side: it registers the scenes,
// loads one and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int count;
		internal readonly int id = ++count;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in the engine.
		static bool isNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			return isNull(a) || isNull(b) ? isNull(a) && isNull(b) : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override string ToString() { return name; }

		/// <summary>
		/// Only a GameObject can be copied here, and any other original fails the cast, whereas
		/// Unity also instantiates a component by copying its object and returns the copied
		/// component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.copy((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t) { Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Engine.time + t)); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// Only the flag changes and no OnEnable or OnDisable is sent, unlike Unity, which sends
		/// them when an object becomes active or inactive.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)addComponent(typeof(T)); }

		Component addComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (components.All(c => !required.type.IsInstanceOfType(c)))
				{
					addComponent(required.type);
				}
			}
			// No Awake or OnEnable is sent when a component is added, unlike Unity, which calls
			// Awake at once; a script's Start comes only with the next message that Engine sends.
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		// Components of this object and of its active children.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return Engine.tree(transform).Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal virtual Component copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		public void Translate(Vector3 translation) { position += rotation * translation; }
	}

	/// <summary>
	/// The host's side of the engine: scenes by build index, level loading and the frame loop.
	/// </summary>
	public static class Engine
	{
		public const float FRAME = 0.02f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static float time;
		internal static int pendingLevel = -1;
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		public static bool quit;

		public static void addScene(int index, Action build) { scenes[index] = build; }

		internal static bool hasScene(int index) { return scenes.ContainsKey(index); }

		/// Drops every object and builds scene index; sources that play on awake start.
		public static void loadLevel(int index)
		{
			objects.Clear();
			destroys.Clear();
			Physics.touching.Clear();
			pendingLevel = -1;
			Application.loadedLevel = index;
			scenes[index]();
			foreach (AudioSource source in all<AudioSource>())
			{
				// Only sources present when the scene is built start here, so one added or
				// activated later stays silent, unlike Unity, where play on awake starts a source
				// when it becomes enabled.
				if (source.playOnAwake && source.gameObject.activeInHierarchy)
				{
					source.Play();
				}
			}
		}

		/// Runs frames until they are done or the game quits.
		public static void run(int frames)
		{
			for (int i = 0; i < frames && !quit; i++)
			{
				frame();
			}
		}

		public static void frame()
		{
			Time.deltaTime = FRAME * Time.timeScale;
			time += Time.deltaTime;
			// FixedUpdate runs exactly once a frame with the same deltaTime as Update, even at
			// timeScale 0, whereas Unity runs fixed steps at their own rate and none while time is
			// stopped.
			send("FixedUpdate");
			Physics.step();
			send("Update");
			GUI.begin();
			send("OnGUI");
			GUI.end();
			foreach (Animation a in all<Animation>())
			{
				a.advance(Time.deltaTime);
			}
			foreach (AudioSource source in all<AudioSource>())
			{
				source.advance(FRAME);
			}
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			{
				if (d.Value <= time + 1e-4f)
				{
					destroys.Remove(d);
					remove(d.Key);
				}
			}
			if (pendingLevel >= 0)
			{
				loadLevel(pendingLevel);
			}
		}

		internal static IEnumerable<T> all<T>() where T : Component
		{
			return objects.ToArray().SelectMany(o => o.components.OfType<T>().ToArray());
		}

		internal static IEnumerable<Transform> tree(Transform t)
		{
			return new[] { t }.Concat(t.children.ToArray().SelectMany(tree));
		}

		static bool live(Behaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		// Start goes once to every enabled script before its first message, those created meanwhile included.
		static void start()
		{
			MonoBehaviour[] waiting;
			while ((waiting = all<MonoBehaviour>().Where(b => !b.started && live(b)).ToArray()).Length > 0)
			{
				foreach (MonoBehaviour b in waiting)
				{
					if (!b.started && live(b))
					{
						b.started = true;
						invoke(b, "Start");
					}
				}
			}
		}

		static void send(string message)
		{
			start();
			foreach (MonoBehaviour b in all<MonoBehaviour>())
			{
				if (b.started && live(b))
				{
					invoke(b, message);
				}
			}
		}

		internal static void send(GameObject target, string message, object argument)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToArray())
			{
				if (live(b))
				{
					if (!b.started)
					{
						b.started = true;
						invoke(b, "Start");
					}
					invoke(b, message, argument);
				}
			}
		}

		// A message goes to the most derived class that declares it, private or not.
		static void invoke(MonoBehaviour b, string message, params object[] arguments)
		{
			string key = b.GetType().FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				}
				messages[key] = method;
			}
			if (method != null)
			{
				try
				{
					method.Invoke(b, method.GetParameters().Length == 0 ? null : arguments);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + key);
				}
			}
		}

		static void remove(Object o)
		{
			// Destroying a Transform is ignored without a message here, whereas Unity refuses it
			// with an error.
			if ((object)o == null || o.destroyed || o is Transform)
			{
				return;
			}
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			foreach (Transform child in g.transform.children.ToArray())
			{
				remove(child.gameObject);
			}
			if (g.transform.parent != null)
			{
				g.transform.parent.children.Remove(g.transform);
			}
			objects.Remove(g);
			foreach (Component c in g.components)
			{
				c.destroyed = true;
			}
			g.destroyed = true;
		}

		// A running copy with its children and components; references inside the copied tree point to the copies.
		internal static GameObject copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject result = copy(original, null, map);
			foreach (Component c in map.Values.OfType<Component>())
			{
				for (Type t = c.GetType(); t != null; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						Object value = f.GetValue(c) as Object;
						if ((object)value != null && map.ContainsKey(value))
						{
							f.SetValue(c, map[value]);
						}
					}
				}
			}
			return result;
		}

		static GameObject copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(original.name);
			g.SetActive(original.activeSelf);
			map[original] = g;
			map[original.transform] = g.transform;
			g.transform.parentTransform = parent;
			if (parent != null)
			{
				parent.children.Add(g.transform);
			}
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component clone = c.copy();
				clone.gameObject = g;
				MonoBehaviour b = clone as MonoBehaviour;
				if (b != null)
				{
					b.started = false;
				}
				g.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in original.transform.children)
			{
				copy(child.gameObject, g.transform, map);
			}
			return g;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// A folder of this machine; the host or a test may point it elsewhere.
		public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d");

		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static bool CanStreamedLevelBeLoaded(int index) { return Engine.hasScene(index); }

		public static void Quit() { Engine.quit = true; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get { return Engine.FRAME; } }
		public static float timeScale { get; set; } = 1;
	}

	public static class Debug
	{
		/// Where log lines go; the host prints them.
		public static Action<string> output = Console.WriteLine;

		public static void Log(object message) { output(message + ""); }
		public static void LogWarning(object message) { output("Warning: " + message); }
		public static void LogError(object message) { output("Error: " + message); }
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are plain numbers that the host may set, unlike Unity, where they are
		/// read-only and give the size of the real window.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		/// <summary>
		/// Always Desktop, whereas Unity reports the real device, such as Handheld on a phone.
		/// </summary>
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}

	public static class Resources
	{
		/// The file in Resources/ whose name without extension is path: a texture (.png), a sound
		/// (.wav) or a GUI skin (.guiskin), named by its path; null when there is none.
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
			Object asset = null;
			switch (file == null ? "" : Path.GetExtension(file))
			{
				case ".png":
					// A PNG loads as a blank 1×1 texture, unlike Unity, which gives the image at
					// its own size.
					asset = new Texture2D(1, 1);
					break;
				case ".wav":
					asset = new AudioClip { length = AudioClip.wavLength(File.ReadAllBytes(file)) };
					break;
				case ".guiskin":
					asset = new GUISkin();
					break;
			}
			if (asset != null)
			{
				asset.name = path;
			}
			return asset;
		}
	}
}
