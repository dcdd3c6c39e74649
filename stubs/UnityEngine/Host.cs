// Stand-in for the Unity player that runs the scripts: the live objects, the frame loop (Start,
// FixedUpdate with physics, OnMouseDown, Update, coroutines, LateUpdate, OnGUI, end-of-frame
// destroys and level loads), scenes that the host registers by name, prefabs, and what a frame
// drew and logged. Not part of Unity's API: it is the host's side of the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly HashSet<Object> doomed = new HashSet<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static bool makingPrefab, building;
		internal static string pendingLoad;

		public const float FixedDeltaTime = 0.02f;
		internal static float time, deltaTime, fixedTime;
		internal static int frameCount;
		internal static bool inFixedStep;

		/// <summary>Every level load, in order.</summary>
		public static readonly List<string> Loads = new List<string>();
		/// <summary>Everything logged, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>What the last frame's OnGUI pass drew, in the order it lies on the screen (the last on top).</summary>
		public static readonly List<GuiItem> Drawn = new List<GuiItem>();
		public static bool Quit { get; internal set; }

		/// <summary>Forgets every object, scene, input and record: a new run.</summary>
		public static void Reset()
		{
			objects.Clear(); kept.Clear(); doomed.Clear(); coroutines.Clear();
			scenes.Clear(); sceneOrder.Clear(); Loads.Clear(); Log.Clear(); Drawn.Clear();
			pendingLoad = null; Quit = false; makingPrefab = building = false;
			time = deltaTime = fixedTime = 0; frameCount = 0; Application.level = "";
			Screen.width = 1024; Screen.height = 768;
			Input.Reset(); Physics.Reset(); RenderSettings.Reset(); GUI.Reset();
		}

		/// <summary>Registers a scene: LoadLevel(name) runs build, which makes its objects.</summary>
		public static void Scene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		/// <summary>Loads a level now, as the end of a frame does after Application.LoadLevel.</summary>
		public static void Load(string name)
		{
			pendingLoad = null;
			foreach (GameObject g in objects.ToArray())
				if (!kept.Contains(Root(g))) Kill(g);
			Application.level = name;
			Loads.Add(name);
			// A scene's objects all hold their fields before any of them wakes, as in Unity.
			Action build;
			building = true;
			try { if (scenes.TryGetValue(name, out build)) build(); }
			finally { building = false; }
			foreach (GameObject g in objects.ToArray()) Wake(g);
			foreach (MonoBehaviour b in Behaviours())
				if (Alive(b)) Messages.Send(b, "OnLevelWasLoaded", sceneOrder.IndexOf(name));
		}

		/// <summary>Builds a prefab: objects made inside build are not live (no messages, no Find).</summary>
		public static T Prefab<T>(Func<T> build)
		{
			makingPrefab = true;
			try { return build(); }
			finally { makingPrefab = false; }
		}

		/// <summary>Runs one frame of the given length.</summary>
		public static void Step(float dt = FixedDeltaTime)
		{
			frameCount++;
			time += dt;
			deltaTime = dt;
			Input.BeginFrame();
			RunStarts();
			while (fixedTime + FixedDeltaTime <= time + 1e-5f)
			{
				fixedTime += FixedDeltaTime;
				inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics.Simulate(FixedDeltaTime);
				ResumeCoroutines(c => c.wait is WaitForFixedUpdate);
				inFixedStep = false;
			}
			Physics.SendMouseDown();
			Broadcast("Update");
			ResumeCoroutines(c => c.wait == null ? c.frame < frameCount : c.wait is WaitForSeconds && time >= c.until);
			Broadcast("LateUpdate");
			Drawn.Clear();
			GUI.BeginFrame();
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.begun || !Alive(b) || Messages.Find(b.GetType(), "OnGUI") == null) continue;
				GUI.BeginCall();
				Messages.Send(b, "OnGUI");
			}
			// On the screen, higher depth lies under lower; equal depths keep their call order.
			List<GuiItem> onScreen = Drawn.OrderByDescending(d => d.Depth).ToList();
			Drawn.Clear();
			Drawn.AddRange(onScreen);
			GUI.EndFrame();
			Input.EndFrame();
			EndFrame();
		}

		/// <summary>Runs frames of dt until the given seconds have passed (or the game quits).</summary>
		public static void Run(float seconds, float dt = FixedDeltaTime)
		{
			int frames = (int)Math.Round(seconds / dt);
			for (int i = 0; i < frames && !Quit; i++) Step(dt);
		}

		// ---- input fed by the host (takes effect on the next frame) ----

		/// <summary>A click at a GUI point (pixels from the top left), pressed and released in the next frame.</summary>
		public static void Click(float x, float y, int button = 0) { Input.Click(new Vector2(x, Screen.height - y), button); }
		/// <summary>Moves the mouse to a GUI point (pixels from the top left).</summary>
		public static void MoveMouse(float x, float y) { Input.Move(new Vector2(x, Screen.height - y)); }
		/// <summary>A key pressed in the next frame and released after it.</summary>
		public static void Press(KeyCode key) { Input.Press(key); }
		/// <summary>Holds a key down, or lets it go.</summary>
		public static void Hold(KeyCode key, bool down) { Input.Hold(key, down); }
		/// <summary>Turns the mouse wheel by the given pixels (down is positive).</summary>
		public static void Scroll(float pixels) { GUI.scrollWheel += pixels; }

		// ---- object bookkeeping ----

		internal static void Register(GameObject g)
		{
			if (makingPrefab) return;
			g.live = true;
			objects.Add(g);
		}

		internal static GameObject Root(GameObject g)
		{
			while (g.transform.parent != null) g = g.transform.parent.gameObject;
			return g;
		}

		internal static bool Alive(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.live && b.gameObject.activeInHierarchy;
		}

		internal static IEnumerable<GameObject> Objects()
		{
			return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Objects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		internal static IEnumerable<Component> Find(Type type)
		{
			return Objects().SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}

		internal static Object[] FindArray(Type type)
		{
			Component[] found = Find(type).ToArray();
			Array a = Array.CreateInstance(type.IsInterface || !typeof(Object).IsAssignableFrom(type) ? typeof(Object) : type, found.Length);
			Array.Copy(found, a, found.Length);
			return (Object[])a;
		}

		// Awakes what an active object holds that has not woken yet, and queues their Start.
		internal static void Wake(GameObject g)
		{
			if (building || !g.live || !g.activeInHierarchy) return;
			foreach (GameObject o in g.Tree(false).ToArray())
				foreach (Component c in o.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) { c.OnWake(); continue; }
					if (b.awake) continue;
					b.awake = true;
					Messages.Send(b, "Awake");
				}
		}

		static void RunStarts()
		{
			// Objects made by a Start get their Start in the same pass.
			for (bool more = true; more;)
			{
				more = false;
				foreach (MonoBehaviour b in Behaviours())
				{
					if (b.begun || !b.awake || !Alive(b)) continue;
					b.begun = true;
					more = true;
					Messages.Send(b, "Start");
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.begun && Alive(b)) Messages.Send(b, message);
		}

		/// <summary>Sends a message to the active behaviours of one object (physics and mouse messages).</summary>
		internal static void SendTo(GameObject g, string message, object arg)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				if (Alive(b)) Messages.Send(b, message, arg);
		}

		internal static void Destroy(Object o)
		{
			if (o != null) doomed.Add(o);
		}

		internal static void Keep(Object o)
		{
			GameObject g = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (g != null) kept.Add(Root(g));
		}

		static void Kill(GameObject g)
		{
			foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			objects.Remove(g);
			kept.Remove(g);
			if (g.transform.parent != null && !g.transform.parent.destroyed) g.transform.parent.children.Remove(g.transform);
		}

		static void EndFrame()
		{
			foreach (Object o in doomed.ToArray())
			{
				if (o is GameObject) Kill((GameObject)o);
				else if (o is Component)
				{
					o.destroyed = true;
					((Component)o).gameObject.components.Remove((Component)o);
				}
				else o.destroyed = true;
			}
			doomed.Clear();
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			if (pendingLoad != null) Load(pendingLoad);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(GameObject g)
		{
			foreach (Coroutine c in coroutines)
				for (Transform t = c.owner.transform; t != null; t = t.parent)
					if (t.gameObject == g) c.done = true;
		}

		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex)
				{
					Debug.LogError(ex.GetType().Name + ": " + ex.Message + " in a coroutine of " + c.owner.GetType().Name);
					c.done = true;
					return;
				}
				if (!more) { c.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.wait = y;
				c.frame = frameCount;
				if (y is WaitForSeconds) c.until = time + ((WaitForSeconds)y).seconds;
				return;
			}
			c.done = true;
		}

		static void ResumeCoroutines(Func<Coroutine, bool> ready)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) continue;
				if (c.wait is Coroutine ? ((Coroutine)c.wait).done : ready(c)) Advance(c);
			}
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			copy.transform.localScale = source.transform.lossyScale;
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			Wake(copy);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			copy.hideFlags = source.hideFlags;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				copy.transform.Adopt(CloneTree(child.gameObject, map).transform);
			return copy;
		}

		// Copies what Unity serializes: for the engine's own components every field, for scripts
		// the public and [SerializeField] fields of serializable types. References into the copied
		// object point at the copy; arrays, lists and serializable classes are copied anew.
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!engine && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, engine));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.Namespace == "UnityEngine" || t.IsSerializable;
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool engine)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array)
			{
				Array a = (Array)v, n = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, engine), i);
				return n;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in (IList)v) n.Add(CopyValue(o, map, engine));
				return n;
			}
			if (v.GetType().IsValueType || engine && v.GetType().Namespace != "UnityEngine") return v;
			if (v.GetType().Namespace == "UnityEngine" || v.GetType().IsSerializable)
			{
				object n = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, n, v.GetType(), map);
				return n;
			}
			return v;
		}
	}

	/// <summary>One thing a frame's GUI drew: its kind, its rect on the screen, its text or picture, GUI.color.</summary>
	public struct GuiItem
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public Texture Image;
		public Color Color;
		internal int Depth;
		public override string ToString()
		{
			return Kind + " " + Rect + (Text != null ? " \"" + Text + "\"" : "") + (Image != null ? " [" + Image.name + "]" : "");
		}
	}
}
