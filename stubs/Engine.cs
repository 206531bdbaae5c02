// Stand-in for the Unity engine (assembly UnityEngine): the engine is not rebuilt here. Objects,
// components and their hierarchy, scene loading and frames, with Unity's names for the members
// that the game and the example call; no rendering, and spheres in place of physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// False for null and for what was destroyed, as in `if (p)`.
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				go.transform.SetParent(null, false);
				Host.Remove(go);
			}
			else if (c != null && !(c is Transform))
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		/// <summary>
		/// Clones the original's GameObject with its children and its components' field values, places
		/// it at position (the rotation is only carried) and returns the clone's matching part.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			Component part = original as Component;
			GameObject source = part != null ? part.gameObject : original as GameObject;
			GameObject copy = Host.Clone(source, null);
			copy.transform.position = position;
			Host.Wake(copy);
			if (part == null)
				return copy as T;
			return copy.components[source.components.IndexOf(part)] as T;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		/// <summary>Components of active objects only, in scene order.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			activeSelf = true;
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; }

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Host.Wake(this);
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Host.Wake(this);
			return c;
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		internal Component CopyTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.awoken = c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>
	/// Position and angles relative to the parent: a world value is the parent's plus the local one
	/// (the parents' rotation and scale are not applied to positions).
	/// </summary>
	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition, localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 worldPosition = position, worldAngles = eulerAngles;
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null)
				p.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				eulerAngles = worldAngles;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles
		{
			get { return parentTransform == null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		/// <summary>From the yaw (y) and pitch (x): yaw 0 faces +z, yaw 90 faces +x.</summary>
		public Vector3 forward
		{
			get
			{
				Vector3 e = eulerAngles * Mathf.Deg2Rad;
				return new Vector3((float)(Math.Sin(e.y) * Math.Cos(e.x)), (float)-Math.Sin(e.x), (float)(Math.Cos(e.y) * Math.Cos(e.x)));
			}
		}

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			float pitch = (float)-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			eulerAngles = new Vector3(pitch, (float)Math.Atan2(d.x, d.z), 0) * Mathf.Rad2Deg;
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localEulerAngles += axis * angle;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
		}
	}

	/// <summary>The physics stand-in: a sphere of radius around its object's position.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class Camera : Component
	{
		/// <summary>The first active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}
	}

	/// <summary>Draws nothing; holds one Material, the same for material and sharedMaterial.</summary>
	public class Renderer : Component
	{
		Material own = new Material();
		public Material material { get { return own; } set { own = value; } }
		public Material sharedMaterial { get { return own; } set { own = value; } }
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	/// <summary>A blank placeholder with a name.</summary>
	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>The TextAsset in Resources/&lt;path&gt;.txt beside the program, or null.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file))
				return null;
			return new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	/// <summary>
	/// Triangles per submesh. Bounds and normals only matter to a renderer, and there is none.
	/// </summary>
	public class Mesh : Object
	{
		readonly List<int[]> submeshes = new List<int[]> { new int[0] };
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color32[] colors32 = new Color32[0];

		public int[] triangles
		{
			get { return submeshes.SelectMany(t => t).ToArray(); }
			set { submeshes.Clear(); submeshes.Add(value); }
		}

		public int[] GetTriangles(int submesh)
		{
			return submeshes[submesh];
		}

		public void SetTriangles(int[] triangles, int submesh)
		{
			while (submeshes.Count <= submesh)
				submeshes.Add(new int[0]);
			submeshes[submesh] = triangles;
		}

		public void RecalculateBounds()
		{
		}

		public void RecalculateNormals()
		{
		}
	}

	/// <summary>
	/// The host's part, not Unity API: the build list of scenes, loading one, running frames, and the
	/// touches and key that the player gives.
	/// </summary>
	public static class Host
	{
		public static List<(string name, Action build)> Scenes = new List<(string name, Action build)>();
		public static readonly List<Vector2> Touches = new List<Vector2>();
		/// <summary>The key released in the next frame.</summary>
		public static KeyCode KeyUp;
		public static bool Quitting;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int scene = -1;
		static int pendingScene = -1;
		static bool building, inFrame;
		static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Every object of the scene, active or not, in scene order.</summary>
		public static GameObject[] Objects { get { return objects.ToArray(); } }

		/// <summary>
		/// Asked for inside a frame, the load happens at the end of it. Every old object goes, the
		/// scene's build code wires the new ones, then Awake, then OnLevelWasLoaded; Start comes
		/// before each behaviour's first Update.
		/// </summary>
		internal static void LoadScene(int index)
		{
			if (inFrame)
			{
				pendingScene = index;
				return;
			}
			foreach (GameObject go in Objects)
				Remove(go);
			overlaps.Clear();
			LeanTween.tweens.Clear();
			scene = index;
			building = true;
			try
			{
				Scenes[index].build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in Objects.Where(g => g.transform.parent == null))
				Wake(go);
			foreach (Component c in Live())
				Send(c, "OnLevelWasLoaded", index);
		}

		/// <summary>One frame of 1/60 s: Start where due, Update, tweens, then triggers.</summary>
		public static void Frame()
		{
			inFrame = true;
			foreach (Component c in Live())
				if (c.awoken && !c.started && Alive(c))
				{
					c.started = true;
					Send(c, "Start");
				}
			foreach (Component c in Live())
				if (c.started && Alive(c))
					Send(c, "Update");
			LeanTween.Update();
			Triggers();
			KeyUp = KeyCode.None;
			inFrame = false;
			if (pendingScene >= 0)
			{
				int next = pendingScene;
				pendingScene = -1;
				LoadScene(next);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds * 60) && !Quitting; i++)
				Frame();
		}

		static Component[] Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray();
		}

		static bool Alive(Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy;
		}

		internal static void Remove(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			objects.Remove(go);
			for (int i = 0; i < go.transform.childCount; i++)
				Remove(go.transform.GetChild(i).gameObject);
		}

		internal static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1))
				copy.components.Add(c.CopyTo(copy));
			for (int i = 0; i < source.transform.childCount; i++)
				Clone(source.transform.GetChild(i).gameObject, copy.transform);
			return copy;
		}

		/// <summary>Awake, once, on what has just become active; not while a scene is being built.</summary>
		internal static void Wake(GameObject go)
		{
			if (building || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (!c.awoken)
				{
					c.awoken = true;
					Send(c, "Awake");
				}
			for (int i = 0; i < go.transform.childCount; i++)
				Wake(go.transform.GetChild(i).gameObject);
		}

		/// <summary>
		/// A non-trigger collider that starts to overlap a trigger sends OnTriggerEnter to every
		/// behaviour on both objects.
		/// </summary>
		static void Triggers()
		{
			Collider[] all = Object.FindObjectsOfType<Collider>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			foreach (Collider a in all.Where(c => !c.isTrigger))
				foreach (Collider b in all.Where(c => c.isTrigger && c.gameObject != a.gameObject))
				{
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
						overlaps.Remove((a, b));
					else if (overlaps.Add((a, b)))
						entered.Add((a, b));
				}
			foreach ((Collider a, Collider b) in entered)
			{
				Enter(b, a);
				Enter(a, b);
			}
		}

		static void Enter(Collider self, Collider other)
		{
			foreach (Component c in self.gameObject.components.ToArray())
				if (Alive(c) && !Send(c, "OnTriggerEnter", other))
					Send(c, "OnTriggerEnter");
		}

		/// <summary>Calls the message, private or public, if the behaviour has it.</summary>
		static bool Send(Component c, string message, params object[] args)
		{
			(Type, string, int) key = (c.GetType(), message, args.Length);
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
				messages[key] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			if (m == null)
				return false;
			try
			{
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
			return true;
		}
	}
}
