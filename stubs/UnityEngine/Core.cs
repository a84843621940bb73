// Stand-in for the Unity engine's objects, components and frame loop (Unity can't be had here).
// Only the members the game's scripts call, plus Engine: the host's part that Unity's player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object counts as null, as in Unity.
		internal virtual bool Gone => destroyed;

		static bool Alive(Object o) => (object)o != null && !o.Gone;

		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();

		// Clones a GameObject with copies of its components; the copy has no parent.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Only the object's own components are copied, not its children, unlike Unity's
			// Instantiate, which copies the whole hierarchy.
			foreach (Component c in source.components.Skip(1))
			{
				copy.components.Add(c.CopyTo(copy));
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Takes effect at once, so the object tests as null immediately, whereas Unity keeps
			// it until the current frame's update loop ends.
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		GameObject parent => transform.parent?.gameObject;
		internal override bool Gone => destroyed || (parent != null && parent.Gone);
		internal bool Kept => kept || (parent != null && parent.Kept);
		public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is called, unlike Unity.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Awake waits for the next Engine.Frame, whereas Unity calls it inside AddComponent on
			// an active object.
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// Calls the method on every script of this object, private ones included.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToList())
			{
				MethodInfo m = c.GetType().GetMethod(methodName, Engine.Any);
				if (m == null)
				{
					continue;
				}
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object arg = ps.Length == 0 || ps[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, ps[0].ParameterType);
				m.Invoke(c, ps.Length == 0 ? null : new[] { arg });
			}
			if (!received)
			{
				Console.WriteLine("SendMessage " + methodName + " has no receiver");
			}
		}

		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal int stage;

		public Transform transform => gameObject.transform;
		internal override bool Gone => destroyed || gameObject.Gone;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;

		internal Component CopyTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.stage = 0;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Run(routine, null);
		public void StartCoroutine(string methodName) => Run((IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, null), methodName);

		// Runs the coroutine at once up to its first yield.
		void Run(IEnumerator body, string name)
		{
			Engine.Routine r = new Engine.Routine { owner = this, body = body, name = name };
			if (r.Next())
			{
				Engine.routines.Add(r);
			}
		}

		public void StopCoroutine(string methodName)
		{
			Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}
	}

	// The host's part: the scene's objects, the registered levels and one frame of Unity's loop.
	public static class Engine
	{
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();

		public static IEnumerable<GameObject> Objects => objects.Where(o => !o.Gone).ToList();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			float until;

			public bool Next()
			{
				if (!body.MoveNext())
				{
					return false;
				}
				if (body.Current is WaitForSeconds w)
				{
					until = Time.time + w.seconds;
				}
				return true;
			}

			public bool Ready => body.Current is WaitForSeconds ? Time.time >= until : !(body.Current is AsyncOperation op) || op.isDone;
		}

		// Starts a case from a clean engine: no objects, no level loading, fresh time and prefs.
		public static void Reset()
		{
			objects.ForEach(o => o.destroyed = true);
			objects.Clear();
			routines.Clear();
			Application.Reset();
			PlayerPrefs.values.Clear();
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
		}

		static List<Component> Live() => Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();

		static void Call(Component c, string method)
		{
			c.GetType().GetMethod(method, Any, Type.EmptyTypes)?.Invoke(c, null);
		}

		// One frame of the given length: Awake, Start, FixedUpdate, Update, coroutines, level loading.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Component next;
			while ((next = Live().Where(c => c.stage < 2).MinBy(c => c.stage)) != null)
			{
				next.stage++;
				Call(next, next.stage == 1 ? "Awake" : "Start");
			}
			// Each runs exactly once per frame, unlike Unity, where FixedUpdate follows its own
			// fixed timestep.
			foreach (string method in new[] { "FixedUpdate", "Update" })
			{
				foreach (Component c in Live().Where(c => c.stage == 2))
				{
					// The enabled flag is never checked here or before Start, so a disabled script
					// still gets Start and Update, unlike Unity.
					if (!c.Gone && c.gameObject.activeInHierarchy)
					{
						Call(c, method);
					}
				}
			}
			foreach (Routine r in routines.ToList())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy || (routines.Contains(r) && r.Ready && !r.Next()))
				{
					routines.Remove(r);
				}
			}
			Application.NextFrame();
			objects.RemoveAll(o => o.Gone);
		}
	}
}
