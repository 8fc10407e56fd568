// Stand-in for the Unity engine: the host side (levels, frames, life cycle, coroutines, plain 2D physics).
// Not Unity API: the start registers its levels here, sets the input of the coming frame and reads the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static int pending = -1, frame;
		static bool building;
		internal static AsyncOperation loading;

		/// <summary>The level now running, -1 before the first.</summary>
		public static int level { get; private set; } = -1;
		public static string levelName => level < 0 ? null : levels[level].name;
		public static bool quit;
		/// <summary>What happened: levels loaded, URLs opened, vibrations, Debug.Log lines.</summary>
		public static readonly List<string> Events = new List<string>();
		/// <summary>The texts that the GUI drew in the last frame, with their rects.</summary>
		public static readonly List<(string text, Rect rect)> Drawn = new List<(string, Rect)>();
		/// <summary>Input of the coming frame: the mouse point in GUI space (origin top left), a press or
		/// release of the left button, a key, typed characters. All but the point last one frame.</summary>
		public static Vector2 mouse;
		public static bool press, release;
		public static KeyCode key;
		public static string typed = string.Empty;
		/// <summary>Where PlayerPrefs are kept; null keeps them in memory.</summary>
		public static string prefsPath;

		/// <summary>Registers a level in build order with the builder that makes its objects.</summary>
		public static void AddLevel(string name, Action build) => levels.Add((name, build));

		/// <summary>Marks an object as a prefab: out of the scene, never updated, found or destroyed by a level load.</summary>
		public static void Prefab(GameObject go)
		{
			go.prefab = true;
			scene.Remove(go);
			foreach (var child in go.transform.children) Prefab(child.gameObject);
		}

		/// <summary>Back to no levels, no objects and no prefs, as before the first start.</summary>
		public static void Reset()
		{
			scene.Clear(); doomed.Clear(); levels.Clear(); routines.Clear(); Events.Clear(); Drawn.Clear(); touching.Clear();
			pending = level = -1; frame = 0; Time.time = 0; quit = false; loading = null; prefsPath = null; PlayerPrefs.data = null;
			Screen.width = 1280; Screen.height = 800;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			ClearInput();
		}

		internal static void Load(string name) => pending = LevelIndex(name);

		internal static int LevelIndex(string name)
		{
			int index = levels.FindIndex(l => l.name == name);
			if (index < 0) Debug.Log("Level '" + name + "' couldn't be loaded");
			return index;
		}

		/// <summary>Runs one frame of 0.02 s.</summary>
		public static void Frame()
		{
			if (pending >= 0) LoadNow();
			foreach (var b in Behaviours().Where(b => !b.started && Live(b)))
			{
				b.started = true;
				Call(b, "Start");
			}
			Send("FixedUpdate");
			StepPhysics();
			Send("Update");
			foreach (var c in routines.ToList())
				if (Live(c.owner) && c.wait switch { WaitForSeconds => Time.time >= c.wake - 0.001f, WWW w => w.isDone, AsyncOperation a => a.isDone, Coroutine n => n.done, _ => c.frame < frame })
					Step(c);
			Drawn.Clear();
			Send("OnGUI");
			if (loading != null && loading.progress < 0.9f)
			{
				loading.progress = Math.Min(0.9f, loading.progress + 0.018f);
				if (loading.progress >= 0.9f) pending = loading.level;
			}
			foreach (var g in doomed) Kill(g);
			doomed.Clear();
			StopRoutines();
			Time.time = ++frame * Time.deltaTime;
			ClearInput();
		}

		static void ClearInput()
		{
			press = release = false;
			key = KeyCode.None;
			typed = string.Empty;
		}

		static void LoadNow()
		{
			bool first = level < 0;
			level = pending;
			pending = -1;
			foreach (var g in scene.ToList()) if (g.transform.parent == null && !g.keep) Kill(g);
			building = true;
			levels[level].build();
			building = false;
			foreach (var g in scene.ToList()) Awaken(g);
			if (loading != null) { loading.isDone = true; loading.progress = 1; loading = null; }
			Events.Add("level loaded: " + levelName);
			if (!first) foreach (var b in Behaviours()) Call(b, "OnLevelWasLoaded", level);
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			scene.Remove(g);
			foreach (var c in g.components) c.destroyed = true;
			foreach (var child in g.transform.children) Kill(child.gameObject);
		}

		/// <summary>Calls Awake once on the behaviours of an active scene object and its children; for a level
		/// being built this waits until the whole level is built.</summary>
		internal static void Awaken(GameObject g)
		{
			if (building || g.prefab || !g.activeInHierarchy || !scene.Contains(g)) return;
			foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (var child in g.transform.children.ToList()) Awaken(child.gameObject);
		}

		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = Copy(original, original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Awaken(copy);
			return copy;
		}

		/// <summary>A deep copy with the public field values of each component, children included.</summary>
		static GameObject Copy(GameObject original, string name)
		{
			var copy = new GameObject(name) { tag = original.tag, activeSelf = original.activeSelf };
			foreach (var c in original.components)
			{
				var to = c is Transform ? copy.transform : copy.Add(c.GetType());
				foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.DeclaringType != typeof(Object)))
					f.SetValue(to, f.GetValue(c));
			}
			foreach (var child in original.transform.children.ToList())
				Copy(child.gameObject, child.gameObject.name).transform.parent = copy.transform;
			return copy;
		}

		static bool Live(MonoBehaviour b) => !b.destroyed && b.gameObject != null && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;

		internal static List<T> Live<T>() where T : Component =>
			scene.Where(g => g.activeInHierarchy && !doomed.Contains(g)).SelectMany(g => g.components.OfType<T>()).ToList();

		static List<MonoBehaviour> Behaviours() => Live<MonoBehaviour>().Where(b => b.enabled).ToList();

		/// <summary>Calls a life cycle method on each started, enabled behaviour of an active object.</summary>
		static void Send(string method)
		{
			foreach (var b in Behaviours().Where(b => b.started))
				if (b.enabled && Live(b)) Call(b, method);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out var m))
				methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}

		/// <summary>Calls a script's method by reflection, as Unity does; an exception is logged and the game goes on.</summary>
		static void Call(MonoBehaviour b, string name, object argument = null)
		{
			var m = Method(b.GetType(), name);
			try { m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument }); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.frame = frame;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.Log(e); more = false; }
			if (more)
			{
				c.wait = c.routine.Current;
				if (c.wait is WaitForSeconds w) c.wake = Time.time + w.seconds;
			}
			else
			{
				c.done = true;
				routines.Remove(c);
			}
		}

		/// <summary>Coroutines stop when their behaviour's object is destroyed or set inactive.</summary>
		internal static void StopRoutines() => routines.RemoveAll(c => !Live(c.owner));

		/// <summary>Gravity and velocity for non-kinematic bodies, then the enter messages for boxes that start to overlap.</summary>
		static void StepPhysics()
		{
			float dt = Time.deltaTime;
			foreach (var b in Live<Rigidbody2D>().Where(b => !b.isKinematic))
			{
				b.velocity.y -= 9.81f * b.gravityScale * dt;
				b.transform.position += new Vector3(b.velocity.x * dt, b.velocity.y * dt);
			}
			var boxes = Live<BoxCollider2D>();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider2D a = boxes[i], b = boxes[j];
					if (a.gameObject == b.gameObject || (a.rigidbody2D == null && b.rigidbody2D == null) || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Message(a.gameObject, "OnTriggerEnter2D", b);
						Message(b.gameObject, "OnTriggerEnter2D", a);
					}
					else
					{
						Message(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
						Message(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			touching = now;
		}

		static void Message(GameObject g, string method, object argument)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, method, argument);
		}

		static Vector2 Half(Transform t, Vector2 size) => new Vector2(Math.Abs(size.x * t.localScale.x) / 2, Math.Abs(size.y * t.localScale.y) / 2);

		static bool Overlap(BoxCollider2D a, BoxCollider2D b)
		{
			Vector2 ha = Half(a.transform, a.size), hb = Half(b.transform, b.size);
			Vector3 pa = a.transform.position, pb = b.transform.position;
			return Math.Abs(pa.x - pb.x) < ha.x + hb.x && Math.Abs(pa.y - pb.y) < ha.y + hb.y;
		}

		internal static bool Holds(Transform t, Vector2 size, Vector3 point)
		{
			Vector2 h = Half(t, size);
			Vector3 p = t.position;
			return Math.Abs(point.x - p.x) <= h.x && Math.Abs(point.y - p.y) <= h.y;
		}

		/// <summary>Whether a point lies in the orthographic view of the camera tagged MainCamera.</summary>
		internal static bool InView(Vector3 point)
		{
			var camera = GameObject.FindGameObjectWithTag("MainCamera")?.camera;
			if (camera == null) return false;
			float height = camera.orthographicSize * 2;
			return Holds(camera.transform, new Vector2(height * Screen.width / Screen.height, height), point);
		}
	}
}
