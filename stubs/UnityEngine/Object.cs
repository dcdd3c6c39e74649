// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour),
// written from the scripts' calls and Unity's documented behaviour; not Unity's code. The frame
// loop that drives it is Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2 }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		public virtual string name { get; set; }
		public HideFlags hideFlags;

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives only the name here; Unity's ToString adds the type name in parentheses after it.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }

		public static void Destroy(Object obj) { Host.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target) { Host.Keep(target); }

		public static Object FindObjectOfType(Type type) { return Host.Find(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type) { return Host.FindArray(type); }
		public static Object[] FindSceneObjectsOfType(Type type) { return Host.FindArray(type); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool live;
		internal bool activeSelf = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Host.Wake(this);
			else Host.StopCoroutines(this);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (live && activeInHierarchy) Host.Wake(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree(includeInactive)) yield return g;
		}
		public T GetComponentInChildren<T>()
		{
			foreach (GameObject g in Tree(false))
			{
				Component c = g.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}
		public T[] GetComponentsInChildren<T>()
		{
			return Tree(false).SelectMany(g => g.components).Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public static GameObject Find(string name) { return Host.Objects().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// An unknown tag just gives an empty array here, whereas Unity throws when the tag is not
		/// defined in its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Objects().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Camera camera { get { return owner.camera; } }
		public AudioSource audio { get { return owner.audio; } }

		// Work an engine component does when its object wakes (a camera registering, a source
		// playing on awake).
		internal virtual void OnWake() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it sends no OnEnable or OnDisable message, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object wait;
		internal int frame;
		internal float until;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	/// <summary>
	/// Only StartCoroutine with an IEnumerator and print exist here; Unity's MonoBehaviour also
	/// offers StopCoroutine, Invoke and the string forms of StartCoroutine.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awake, begun;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	// Message lookup by name, public or private, through the base classes; cached per type.
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo m;
			if (cache.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			cache[(type, name)] = m;
			return m;
		}

		// Calls the message if the behaviour has it; an exception is logged, as Unity does, and the
		// frame goes on. A message that is a coroutine (an IEnumerator Start) runs as one.
		internal static void Send(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + b.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace);
			}
		}
	}
}
